/*
 * Collects a code typed by the player and submits it with the game channel, refusing empty input
 * with a tip dialog. The panel scales in on open and closes when the reverse tween finishes.
 */
using UnityEngine;

public class InputCodePanel : UIWindow
{
    public UIInput mInput;
    public TweenScale mTweenScale ;
    
    protected override void OnOpen(params object[] args)
    {
        gameObject.GetComponent<UIPanel>().depth = (int)args[0] + 1;
        mInput.value = string.Empty;
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    public void OnOKButton()
    {
        // Only the exact empty string is rejected; whitespace-only input still goes through.
        if (mInput.value == string.Empty)
        {
            UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("Tip_CodeNotNull"));
            return;
        }
        else
        {
            mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
            mTweenScale.PlayReverse();
            // The request is sent while the close animation plays, not after it.
            CDKeyData.RequestCDKeyData(mInput.value, GameConfig.Instance.gameChannel);
        }
    }

    public void OnCancelButton()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

}
