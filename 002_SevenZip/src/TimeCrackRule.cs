/*
 * Shows a rule text asset in a scrolling label above a given depth. Closing plays the scale tween
 * in reverse, then destroys the object.
 */
using UnityEngine;

/// <summary>
/// 时空裂缝规则
/// </summary>
public class TimeCrackRule : MonoBehaviour
{
    public TextAsset ruleText;
    public UILabel labelContent;
    public TweenScale mTweenScale;
    public UIPanel ScrollPanel;
    public void initTimeCrackRule(int pDepth)
    {
        // With a caller at depth pDepth, the frame goes one above it and the scroll area two
        // above, so the text draws over both.
        this.gameObject.GetComponent<UIPanel>().depth = pDepth+1;
        ScrollPanel.depth = pDepth + 2;

        if (ruleText != null)
        {
            labelContent.text = ruleText.text;
        }
    }

    public void closeRule()
    {
       
		mTweenScale.onFinished.Add(new EventDelegate(new EventDelegate.Callback(close)));
		mTweenScale.PlayReverse();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    private void close()
	{
		Destroy(gameObject);
	}
}
