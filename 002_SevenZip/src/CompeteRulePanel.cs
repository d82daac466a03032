/*
 * Shows the rules text from the assigned text asset in a scroll view, opening and closing with a
 * scale tween. On close, CloseWindow runs only after the reverse tween finishes.
 */
using UnityEngine;

public class CompeteRulePanel : UIWindow
{
    public UILabel mContent;
    public UIPanel mScrollPanel;
    public TweenScale mTweenScale;

    UIScrollView mScrollView;
    public TextAsset txtFile;
    public override void Init()
    {
        base.Init();
        mScrollView = mScrollPanel.GetComponent<UIScrollView>();
    }

    protected override void OnOpen(params object[] args)
    {
        // One depth above the window's panel, so the text draws over it.
        mScrollPanel.depth = myPanel.depth + 1;
        mContent.text = txtFile.text;
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
        // Reset after the text is set so scrolling starts at the top of the new content.
        mScrollView.ResetPosition();
    }

    public void OnCloseButton()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }
}
