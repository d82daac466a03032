/// <summary>
/// The button a yes/no dialog reports to its callback: DlgTipsYesNo calls back 1 for the right-hand
/// OK button and 0 for cancel.
/// </summary>
public enum DlgButtonType
{
    Yes = 1,
}
