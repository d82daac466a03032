/*
 * Shows the rule text for the RuleType given as the first open argument, loaded for the current
 * language, and opens and closes with a scale tween.
 */
using UnityEngine;

public class RulePanel : UIWindow
{
    public UILabel mContent;
    public UIPanel mScrollPanel;
    public TweenScale mTweenScale;
    private UIScrollView mScrollView;
    private TextAsset mTextAsset;
    public override void Init()
    {
        base.Init();
        mScrollView = mScrollPanel.GetComponent<UIScrollView>();
    }
    protected override void OnOpen(params object[] args)
    {
        mScrollPanel.depth = myPanel.depth + 1;
        // OnOpen expects a RuleType in args[0].
        RuleType tType = (RuleType)args[0];
        int tLanguageIndex = (int)GameCore.singleTon().mCurrentLanguage;
        mTextAsset = ResourceLoader.loadRule(tLanguageIndex, tType);
        mContent.text = mTextAsset.text;
        // Clearing onFinished stops a close callback left from an earlier close from firing when
        // the open tween ends.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
        mScrollView.ResetPosition();
    }

    public void OnCloseButton()
    {
        // The window closes only after the reverse tween has finished.
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }
}
