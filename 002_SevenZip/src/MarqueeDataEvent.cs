/// <summary>
/// A single event kind for marquee data responses, valued 0.
/// </summary>
public enum MarqueeDataEvent
{
    MarqueeDataResponse
}
