/// <summary>
/// Implicit values 0 to 12, following declaration order.
/// </summary>
public enum PlayerPrefType
{
    EffectQuality,//特效质量
    Sound,//声音开关
    Music,//音乐开关
    GameLanguage,//游戏语音
    GainEnergy,//领取活力，防止多次领取
    ShopRefresh,//商店一键刷新开关
    EnergyFull,//体力和挑战次数是否已满
    CompeteOpen,//竞技场功能是否开放
    BossWar,//世界Boss开关
    SkillFull,  //技能点满
    GameSpeedLevel, //游戏加速档位
    BattleCam_HeightX, //战斗镜头下落角度默认30
    BattleCam_PushZ, //战斗镜头后退默认-10
}
