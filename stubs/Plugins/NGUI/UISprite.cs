// Replaces NGUI's UISprite: a widget showing one sprite of an atlas, kept by name.
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";

    public string spriteName { get { return mSpriteName; } set { if (mSpriteName != value) { mSpriteName = value ?? ""; MarkAsChanged(); } } }
}
