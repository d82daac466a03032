/*
 * Debug overlay that writes the mouse position into mouseLabel each frame. The position is scaled
 * by the UI root's pixel adjustment, its origin is shifted, and it is divided by the main camera's
 * viewport size.
 */
using UnityEngine;
/// <summary>
/// 场景调试信息显示
/// </summary>
[ExecuteInEditMode]
public class SceneDebugInfo : UITips
{
    public UILabel mouseLabel = null;
    public UILabel cameraLabel = null;

    void Start()
    {
    }

    protected override void OnOpen(params object[] args)
    {
    }

    void Update()
    {
        if (Camera.main == null)
        {
            return;
        }

        Vector3 pos = Input.mousePosition;
        pos *= mouseLabel.root.pixelSizeAdjustment;
        pos -= new Vector3((Screen.width * 640 / (Screen.height * 2)), 320, 0);
        pos = new Vector3(pos.x / Camera.main.rect.width,
			pos.y / Camera.main.rect.height,
			0);

        mouseLabel.text = string.Format("x={0},y={1}", pos.x, pos.y);
    }
}
