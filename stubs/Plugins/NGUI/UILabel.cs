// Replaces NGUI's UILabel: a widget that holds its text, font size and gradient colours.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] Color mGradientTop = Color.white;
    [SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
    public bool applyGradient;

    public string text { get { return mText; } set { if (mText != value) { mText = value ?? ""; MarkAsChanged(); } } }
    /// <summary>
    /// NGUI clamps fontSize to 0–256; this stub stores any value.
    /// </summary>
    public int fontSize { get { return mFontSize; } set { if (mFontSize != value) { mFontSize = value; MarkAsChanged(); } } }
    public Color gradientTop { get { return mGradientTop; } set { mGradientTop = value; MarkAsChanged(); } }
    public Color gradientBottom { get { return mGradientBottom; } set { mGradientBottom = value; MarkAsChanged(); } }
}
