/// <summary>
/// A notice window with a message for the player (tips, yes/no, sharing ...).
/// </summary>
public class UINotice : UIWindow
{
}
