/*
 * Shows a text asset in a label, scaling the window in on open and deactivating it only after the
 * reverse scale tween finishes on close.
 */
using UnityEngine;

public class SocialityInfomationPanel : MonoBehaviour
{
    public UILabel mContent;
    public UITweener mTweenScale;
    public TextAsset mInfoText;

    public void OnShow()
    {
        mContent.text = mInfoText.text;
        // Drops a pending close callback so reopening isn't undone.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
        gameObject.SetActive(true);
    }

    public void OnClickClose()
    {
        mTweenScale.onFinished.Clear();
        mTweenScale.AddOnFinished(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    public void CloseWindow()
    {
        this.gameObject.SetActive(false);
    }
}
