/// <summary>
/// A tip window laid over the others (wait tip, loading, team update ...).
/// </summary>
public class UITips : UIWindow
{
}
