using UnityEngine;

/// <summary>
/// Fades the "_TintColor" alpha of the renderer on its object: up from 0 to the material's own
/// alpha over fadeInTime, then down to 0 over the last fadeOutTime of stayTime, so the fade ends
/// when the effect's delayed destroy (which counts stayTime alone) removes it.
/// </summary>
public class TintFader : MonoBehaviour
{
    private const string TintProperty = "_TintColor";

    private Material material;
    private Color originalColor;
    private float fadeInTime;
    private float fadeOutTime;
    private float stayTime;
    private float passedTime;
    private bool isFading = false;
    private SWP_InternalTimedGameObject timedObject;

    public void runFading(float pFadeInTime, float pFadeOutTime, float pStayTime)
    {
        Renderer render = GetComponent<Renderer>();
        if (render == null)
        {
            return;
        }
        material = render.material;
        originalColor = material.GetColor(TintProperty);
        fadeInTime = pFadeInTime;
        fadeOutTime = pFadeOutTime;
        stayTime = pStayTime;
        passedTime = 0f;
        timedObject = GetComponent<SWP_InternalTimedGameObject>();
        isFading = true;
        applyAlpha();
    }

    private void Update()
    {
        if (!isFading)
        {
            return;
        }
        passedTime += timedObject == null ? Time.deltaTime : timedObject.TimedDeltaTime();
        applyAlpha();
        if (passedTime >= stayTime)
        {
            isFading = false;
        }
    }

    private void applyAlpha()
    {
        float factor = 1f;
        if (fadeInTime > 0 && passedTime < fadeInTime)
        {
            factor = passedTime / fadeInTime;
        }
        // Fading out starts fadeOutTime before the end of stayTime; a fade out longer than the
        // stay starts at once.
        float fadeOutStart = stayTime - fadeOutTime;
        if (fadeOutTime > 0 && passedTime > fadeOutStart)
        {
            factor = Mathf.Min(factor, Mathf.Clamp01((stayTime - passedTime) / fadeOutTime));
        }
        material.SetColor(TintProperty, new Color(originalColor.r, originalColor.g, originalColor.b, originalColor.a * factor));
    }
}
