// Replaces the SWP TimeWarp plug-in's timed game object: a time-group member that also runs its object's
// Animation states and ParticleSystem at its clock's speed (stopped while paused).
using System.Collections.Generic;
using UnityEngine;

public class SWP_TimedGameObject : SWP_InternalTimedGameObject
{
    float appliedFactor = 1f;
    readonly Dictionary<string, float> pausedSpeeds = new Dictionary<string, float>();

    protected override void ApplyTimeFactor()
    {
        float f = TimeFactor();
        Animation anim = GetComponent<Animation>();
        ParticleSystem ps = GetComponent<ParticleSystem>();
        if (f != appliedFactor)
        {
            if (anim != null) foreach (AnimationState s in anim) s.speed = Rescale(s.name ?? "", s.speed, f);
            if (ps != null) ps.playbackSpeed = Rescale("\0particles", ps.playbackSpeed, f);
            appliedFactor = f;
        }
        else if (f == 0f && anim != null)
        {
            // a state the game set going while paused is held too, and gets its speed back on resume
            foreach (AnimationState s in anim) if (s.speed != 0f) { pausedSpeeds[s.name ?? ""] = s.speed; s.speed = 0f; }
        }
    }

    float Rescale(string key, float speed, float f)
    {
        float normal = appliedFactor > 0f ? speed / appliedFactor : pausedSpeeds.TryGetValue(key, out float saved) ? saved : speed;
        if (f == 0f) pausedSpeeds[key] = normal; else pausedSpeeds.Remove(key);
        return normal * f;
    }
}
