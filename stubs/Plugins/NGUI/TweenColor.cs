// Replaces NGUI's TweenColor: tweens the colour of the widget on its object, else of its renderer's material.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    /// <summary>
    /// NGUI's TweenColor also tweens a Light on the object; this stub ignores lights.
    /// </summary>
    public Color value
    {
        get
        {
            UIWidget w = NGUITools.Find<UIWidget>(gameObject);
            if (w != null) return w.color;
            Renderer ren = NGUITools.Find<Renderer>(gameObject);
            return ren != null && ren.material != null ? ren.material.color : Color.black;
        }
        set
        {
            UIWidget w = NGUITools.Find<UIWidget>(gameObject);
            if (w != null) { w.color = value; return; }
            Renderer ren = NGUITools.Find<Renderer>(gameObject);
            if (ren != null && ren.material != null) ren.material.color = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }
}
