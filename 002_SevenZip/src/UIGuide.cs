/// <summary>
/// The guide layer window that points the player at the next step.
/// </summary>
public class UIGuide : UIWindow
{
}
