// Replaces NGUI's UITexture: a widget showing a whole texture, optionally through its own material.
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMaterial;

    public Texture mainTexture { get { return mTexture != null ? mTexture : mMaterial != null ? mMaterial.mainTexture : null; } set { mTexture = value; MarkAsChanged(); } }
    public Material material { get { return mMaterial; } set { mMaterial = value; MarkAsChanged(); } }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Texture t = mainTexture;
        if (t != null) { width = t.width; height = t.height; }
    }
}
