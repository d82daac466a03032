/*
 * Rules popup that shows a text asset's contents and destroys its own GameObject once the closing
 * scale tween has played back.
 */
using UnityEngine;

/// <summary>
/// 远征规则面板
/// </summary>
public class BurningCrusadeRule : MonoBehaviour {
    public TextAsset ruleText;
    public UILabel labelContent;

    public TweenScale mTweenScale;

    /// <summary>
    /// 初始化内容信息
    /// </summary>
    public void initBurningCrusadeRule ()
    {
        labelContent.text = ruleText.text;
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void closeRule ()
    {
        // The destroy callback is added before the reverse play starts, so it fires when that
        // tween finishes.
        mTweenScale.onFinished.Add(new EventDelegate(close));
        mTweenScale.PlayReverse();
    }

    private void close() {
        GameObject.Destroy(gameObject);
    }
}
