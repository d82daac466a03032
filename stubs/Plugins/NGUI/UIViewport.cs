// Replaces NGUI's UIViewport: fits the viewport rectangle of the camera on its object to the screen area that
// topLeft and bottomRight cover as seen by sourceCamera (the UI camera), every LateUpdate.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera { get; set; }
    public Transform topLeft { get; set; }
    public Transform bottomRight { get; set; }
    public float fullSize = 1f;

    void LateUpdate()
    {
        Camera cam = NGUITools.Find<Camera>(gameObject);
        if (cam == null || sourceCamera == null || topLeft == null || bottomRight == null) return;
        Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
        Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
        Rect r = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
        float size = fullSize * r.height;
        if (r != cam.rect) cam.rect = r;
        if (cam.orthographicSize != size) cam.orthographicSize = size;
    }
}
