/// <summary>
/// A window of the pop layer that stacks on the world map (bag, shops, tasks ...).
/// </summary>
public class UIDialog : UIWindow
{
}
