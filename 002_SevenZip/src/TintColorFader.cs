using UnityEngine;

/// <summary>
/// Fades the "_TintColor" alpha of a renderer over fadeTime: excute(true) fades it out to 0 from
/// what it is now, excute(false) fades it in from 0 to the alpha it had. stop halts a running fade
/// where it is.
/// </summary>
public class TintColorFader : MonoBehaviour
{
    private const string TintProperty = "_TintColor";

    /// <summary>
    /// The renderer to fade; when empty, the renderer on this object.
    /// </summary>
    public Renderer target;
    public float fadeTime = 0.5f;

    private Material material;
    private float fromAlpha;
    private float toAlpha;
    private float passedTime;
    private bool isFading = false;

    public void excute(bool pFadeOut)
    {
        if (target == null)
        {
            target = GetComponent<Renderer>();
        }
        if (target == null)
        {
            return;
        }
        material = target.material;
        float alpha = material.GetColor(TintProperty).a;
        fromAlpha = pFadeOut ? alpha : 0f;
        toAlpha = pFadeOut ? 0f : alpha;
        passedTime = 0f;
        isFading = true;
        setAlpha(fromAlpha);
    }

    public void stop()
    {
        isFading = false;
    }

    private void Update()
    {
        if (!isFading)
        {
            return;
        }
        passedTime += Time.deltaTime;
        float progress = fadeTime > 0 ? Mathf.Clamp01(passedTime / fadeTime) : 1f;
        setAlpha(Mathf.Lerp(fromAlpha, toAlpha, progress));
        if (progress >= 1f)
        {
            isFading = false;
        }
    }

    private void setAlpha(float pAlpha)
    {
        Color color = material.GetColor(TintProperty);
        material.SetColor(TintProperty, new Color(color.r, color.g, color.b, pAlpha));
    }
}
