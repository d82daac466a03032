/// <summary>
/// A rune's lock "state", as the server sends and takes it: 1 is locked, 0 is not.
/// </summary>
public enum RuneState
{
    NotLock = 0,
    Lock = 1,
}
