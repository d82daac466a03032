/*
 * Copies the inspector's fog and ambient light values into Unity's global RenderSettings at Start;
 * activeSettings can be called again to reapply them.
 */
using UnityEngine;

public class RendererSettingParams : MonoBehaviour
{
    public  bool   fog;
    public  Color  fogColor;
    public  FogMode fogMode;
    public  float fogDensity;
    public  float linearFogStart;
    public  float linearFogEnd;
    public  Color  ambientLight;

    private void Start()
    {
        activeSettings();
    }

    public void activeSettings()
    {
        RenderSettings.fog = fog;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogMode = fogMode;
        RenderSettings.fogDensity = fogDensity;
        // Start and end distances apply to linear fog, while density applies to the exponential
        // modes.
        RenderSettings.fogStartDistance = linearFogStart;
        RenderSettings.fogEndDistance = linearFogEnd;
        RenderSettings.ambientLight = ambientLight;
    }
}
