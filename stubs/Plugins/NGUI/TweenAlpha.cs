// Replaces NGUI's TweenAlpha: tweens the alpha of the UIRect (widget or panel) on its object, else of its
// renderer's material, else of the first UIRect below it.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get
        {
            UIRect r = NGUITools.Find<UIRect>(gameObject);
            if (r != null) return r.alpha;
            Renderer ren = NGUITools.Find<Renderer>(gameObject);
            if (ren != null && ren.material != null) return ren.material.color.a;
            r = GetComponentInChildren<UIRect>();
            return r != null ? r.alpha : 1f;
        }
        set
        {
            UIRect r = NGUITools.Find<UIRect>(gameObject);
            Renderer ren = r == null ? NGUITools.Find<Renderer>(gameObject) : null;
            if (ren != null && ren.material != null) { Color c = ren.material.color; c.a = value; ren.material.color = c; return; }
            if (r == null) r = GetComponentInChildren<UIRect>();
            if (r != null) r.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }
}
