/// <summary>
/// Item categories with explicit values 0 to 11; Other is 0, so default(ItemType) is Other.
/// </summary>
public enum ItemType
{
    Other = 0,
    Equip = 1,    //装备
    EquipDebris = 2,
    EquipPaper = 3,
    EquipPaperDebris = 4,
    HeroDebris = 5,
    HeroSoul = 6,
    HeroUpgrade = 7,
    SkillUpgrade = 8,
    Expend = 9,
    Fashion = 10, //时装
    FashionDebris = 11, //时装碎片
}
