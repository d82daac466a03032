using UnityEngine;
using Xunit;

/// <summary>First-commit scripts run by the engine stand-in's frame loop, as a scene holds them.</summary>
public class SceneScriptTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so the engine's scene, clock and error list are
    /// reset before each one.
    /// </summary>
    public SceneScriptTests() { Engine.Reset(); }

    [Fact]
    public void SceneScriptsStartOnTheFirstFrameAndAnswerButtons()
    {
        RendererSettingParams settings = null;
        ButtonHelper button = null;
        Engine.BuildScene(() =>
        {
            settings = new GameObject("Fog").AddComponent<RendererSettingParams>();
            settings.fog = true;
            settings.fogMode = FogMode.Linear;
            settings.linearFogEnd = 80f;
            button = new GameObject("Button").AddComponent<ButtonHelper>();
        });
        // Fog is switched off by hand so that only the first frame can turn it back on.
        RenderSettings.fog = false;
        Assert.False(RenderSettings.fog);
        Engine.Frame(0.02f);
        Assert.True(RenderSettings.fog);
        Assert.Equal(FogMode.Linear, RenderSettings.fogMode);

        settings.linearFogEnd = 120f;
        button.target = settings.gameObject;
        button.functionName = "activeSettings";
        // The helper calls the named method on its target, which applies the new end distance of
        // 120.
        button.callFunction();
        Assert.Equal(120f, RenderSettings.fogEndDistance);

        button.functionName = "noSuchMethod";
        button.callFunction();
        // An unknown method name leaves the engine's error list empty.
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RandomAnimationLoopsOneOfItsClips()
    {
        GameObject model = new GameObject("Model");
        Animation anim = model.AddComponent<Animation>();
        anim.AddClip(new AnimationClip { name = "idle" }, "idle");
        anim.AddClip(new AnimationClip { name = "wave" }, "wave");
        model.AddComponent<RandomAnimation>();
        Engine.Frame(0.02f);
        Assert.True(anim.isPlaying);
        Assert.Equal(WrapMode.Loop, anim.wrapMode);
        Assert.Contains(anim.clip.name, new[] { "idle", "wave" });

        GameObject bare = new GameObject("Bare");
        // This object has no Animation, and the frame after it must log no error.
        bare.AddComponent<RandomAnimation>();
        Engine.Frame(0.02f);
        Assert.Empty(Engine.Errors);
    }
}
