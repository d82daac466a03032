// Replaces NGUI's RealTime: time that ignores Time.timeScale, read from the engine's unscaled clock.
using UnityEngine;

public static class RealTime
{
    public static float time { get { return Time.unscaledTime; } }
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
