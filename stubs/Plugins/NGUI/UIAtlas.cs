// Replaces NGUI's UIAtlas: a sprite atlas that may point at a replacement (the language-specific atlas).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [System.NonSerialized] UIAtlas mReplacement;

    public UIAtlas replacement { get { return mReplacement; } set { mReplacement = value == this ? null : value; } }
}
