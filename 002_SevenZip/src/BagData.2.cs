/// <summary>
/// Declares bag event kinds, then three two-valued flags, each with explicit values 0 and 1.
/// </summary>
public enum BagDataEvent
{
    BagDataResponse,
    UseHeroItemResponse,
    BagDataEventBagUpdate,
    BagDataEventBagItemUpdate,
}

public enum AddState
{
    CanEquip = 0,
    NoEquip = 1,

}

public enum SoberState
{

    ISClick = 0,
    UnClick = 1,
}

public enum NetBlack
{

    OpenNet = 0,
    CloseNet = 1,
}
