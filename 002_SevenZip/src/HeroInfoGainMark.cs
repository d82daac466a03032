using System.Collections.Generic;

/// <summary>
/// Lazily shared state for the hero gain view. The public constructor still allows separate copies.
/// </summary>
public class HeroInfoGainMark
{
    public bool BMark;
    public int HeroId;

    /// <summary>
    /// 是否是强化装备
    /// </summary>
    public bool EquipGain;

    /// <summary>
    /// 强化装备位置 -1强化装备 大于等于0 表示穿戴装备 位置索引
    /// </summary>
    public int EquipPos;

    /// <summary>
    /// 是否有星级升级
    /// </summary>
    public bool StarMaterialGain;

    public int UpStarItemId;

    /// <summary>
    /// 是否有技能界面
    /// </summary>
    public bool SkillGain;
    /// <summary>
    /// SkillPos and SkillItemId go with SkillGain.
    /// </summary>
    public int SkillPos;
    public int SkillItemId;

    /// <summary>
    /// Maps an id to its draw depth. It starts empty for each new object.
    /// </summary>
    public Dictionary<int, int> DepthMap; //<Id,Depth>绘画层
    private static HeroInfoGainMark mInstance;

    public HeroInfoGainMark() 
    {
        DepthMap = new Dictionary<int, int>();
    }

    public static HeroInfoGainMark GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new HeroInfoGainMark();
        }
        return mInstance;
    }
}
