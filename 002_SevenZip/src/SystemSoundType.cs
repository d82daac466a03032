/// <summary>
/// The kind of system sound SoundManager.playSystemSound plays. No caller names one yet.
/// </summary>
public enum SystemSoundType
{
}
