/*
 * Shows the text tip passed in args[0] on panel depth 265, restarting its fade tween from the
 * beginning on every open.
 */
using UnityEngine;

public class DlgTipsNormal : UINotice
{
    public UILabel tipContentLabel;
    public TweenAlpha tweenAlpha;

    protected override void OnOpen(params object[] args)
    {
        myPanel.depth = 265;
        string tipContent = (string)args[0];
        tipContentLabel.text = tipContent;

        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
    }
	
}
