/*
 * Loading overlay on panel depth 270 that restarts its fade tween and adds a new TexturePrefab
 * child under TextureParent on every open.
 */
using UnityEngine;

public class DlgLoading : UITips
{
	public TweenAlpha loadingTween;

    public GameObject TexturePrefab;
    public GameObject TextureParent;
	
    protected override void OnOpen(params object[] args)
    {
        myPanel.depth = 270;
        loadingTween.ResetToBeginning();
        loadingTween.PlayForward();

        NGUITools.AddChild(TextureParent, TexturePrefab);
    }
}
