// Replaces NGUI's UIFont: a font that may point at a replacement (the language-specific font).
using UnityEngine;

public class UIFont : MonoBehaviour
{
    [System.NonSerialized] UIFont mReplacement;

    public UIFont replacement { get { return mReplacement; } set { mReplacement = value == this ? null : value; } }
}
