// Replaces NGUI's UIRoot: the top of the UI, whose fixed virtual height gives the pixel size adjustment.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 640;

    public float pixelSizeAdjustment { get { return Screen.height > 0 ? (float)manualHeight / Screen.height : 1f; } }
}
