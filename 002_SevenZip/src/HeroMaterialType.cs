//控制状态
public enum HeroMaterialType
{
    /// <summary>
    /// Values 0 to 3; Normal is 0 and so the default material.
    /// </summary>
    Normal = 0,//正常——0
    Invisible = 1,//隐身——1
    Freeze = 2,//冰冻——2
    Rage = 3, //狂暴——3
}
