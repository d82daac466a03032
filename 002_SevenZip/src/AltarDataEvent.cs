/// <summary>
/// Declares two altar response kinds, numbered zero and one in order.
/// </summary>
public enum AltarDataEvent
{
    AltarDataResponse,
    UseAltarDataResponse
}
