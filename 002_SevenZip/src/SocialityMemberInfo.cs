/*
 * Opens the panel by activating it and scaling it in, and closes it by scaling it out,
 * deactivating it only once that reverse tween finishes.
 */
using UnityEngine;

public class SocialityMemberInfo : MonoBehaviour {

    public TweenScale mTweenScale;

	public SocialityMemberInfo()
    {

    }

    public void OnShow()
    {
        gameObject.SetActive(true);
        // Drops any close callback left from an earlier close, so playing forward cannot
        // deactivate the panel.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    public void OnClickClosePanel()
    {
        mTweenScale.onFinished.Clear();
        mTweenScale.AddOnFinished(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    private void CloseWindow()
    {
        gameObject.SetActive(false);
    }
}
