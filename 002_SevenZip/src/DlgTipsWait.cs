/*
 * Wait indicator on panel depth 260 that shows its circle only after 0.5 seconds open. The pending
 * call is cancelled on close.
 */
using UnityEngine;

//等待滚动栏
public class DlgTipsWait : UITips
{
    public GameObject circle;
    public UISprite Flow;
    float timer = 0;

    protected override void OnOpen(params object[] args)
    {
        myPanel.depth = 260;
        circle.SetActive(false);

        // Cancelling first keeps a reopen from leaving two pending calls.
        TimedDelayCall.stopCalling(this.gameObject, delayShowCircle);
        TimedDelayCall.startCalling(this.gameObject, 0.5f, delayShowCircle);
    }

    protected override void OnClose()
    {
        TimedDelayCall.stopCalling(this.gameObject, delayShowCircle);
    }

    private void delayShowCircle()
    {
        circle.SetActive(true);
    }
}
