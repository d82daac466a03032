public enum GuideDataEvent
{
    GetGuideData,
    GuideFinish,
}

/// <summary>
/// None is -1, so AutoNext takes 0 and the later members count up from it: BackMainScene is 10,
/// RelicDefendTeam is 13.
/// </summary>
public enum GuideTirggerType{
    None = -1,
    AutoNext,           //自动进下一步
    ReleaseSkill,       //释放技能
    NextFightRound,     //下一回合
    FightResult,        //战斗结算
    FightScreen,        //战斗主界面
	HomeScreen,			//回城界面
	SkillUpgrade,		//技能升级
	DegreeUpgrade,		//进阶升级
	StarUpgrade,		//英雄升星
    OpenTreasure,       //打开聚宝盆
	BackMainScene,      //回主场景
    OpenTreasureBefore, //打开聚宝盆 并序列
    RelicDefendBattle,  //圣域争霸
    RelicDefendTeam,    //圣域争霸布阵
}
