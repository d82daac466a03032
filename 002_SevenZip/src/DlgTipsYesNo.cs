/*
 * Generic prompt with three layouts. DlgYesNoUIData carries the title, content, button texts,
 * layout type, a back-button switch and a callback. OnOpen fills the labels, using localized
 * defaults where a string is empty, and shows the group for the layout type. OK calls the callback
 * with 1 and cancel calls it with 0, each after the close tween starts.
 */
using UnityEngine;


public class DlgYesNoUIData
{
    public EventWithOneArg<int> ClickEvent;
    public string Title;
    public string Content;
    public string LeftButtonStr;
    public string RightButtonStr;
    public DlgYesNoType DlgYesNoType;
    public bool enableBack;

    public DlgYesNoUIData(){}
    /// <summary>
    /// Empty defaults fall back to the localized strings in OnOpen. The right button's text comes
    /// before the left's.
    /// </summary>
    public DlgYesNoUIData(EventWithOneArg<int> tClickEvent, string tTitle = "", string tContent = "", DlgYesNoType tType = global::DlgYesNoType.YesNo, string tRightBtnStr = "", string tLeftBtnStr = "", bool tEnableBack = true)
    {
        ClickEvent = tClickEvent;
        Content = tContent;
        Title = tTitle;
        LeftButtonStr = tLeftBtnStr;
        RightButtonStr = tRightBtnStr;
		DlgYesNoType = tType;
        enableBack = tEnableBack;
    }
}

public class DlgTipsYesNo : UINotice 
{
    public TweenScale mTweenScale;
    public EventWithOneArg<int> ClickEvent;

    public UILabel TitleLabel;
    public UILabel ContentLabel;

    public UILabel YesLabel;
    public UILabel NotLabel;

	public GameObject YesNoGroup;
	public GameObject CloseGroup;
    public GameObject ConfirmGroup;

    public UIButton backButton;

    private DlgYesNoUIData mDlgYesNoUIData;

    protected override void OnOpen(params object[] args)
    {
        myPanel.depth = 262;
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
        mDlgYesNoUIData = (DlgYesNoUIData)args[0];
        ClickEvent = mDlgYesNoUIData.ClickEvent;
        // Only an exactly empty string gets the default. A null Title is not replaced.
        TitleLabel.text = mDlgYesNoUIData.Title == string.Empty ? Localization.Get("Sys_TipTitle") : mDlgYesNoUIData.Title;
        ContentLabel.text = mDlgYesNoUIData.Content;
        // The left button carries the No text, and the right button the Yes text.
        NotLabel.text = mDlgYesNoUIData.LeftButtonStr == string.Empty ? Localization.Get("Sys_ButtonNo") : mDlgYesNoUIData.LeftButtonStr;
        YesLabel.text = mDlgYesNoUIData.RightButtonStr == string.Empty ? Localization.Get("Sys_ButtonYes") : mDlgYesNoUIData.RightButtonStr;
		// Each of the three types shows its own group. Any other type value shows none.
		YesNoGroup.SetActive(mDlgYesNoUIData.DlgYesNoType == DlgYesNoType.YesNo);
		CloseGroup.SetActive(mDlgYesNoUIData.DlgYesNoType == DlgYesNoType.Close);
        ConfirmGroup.SetActive(mDlgYesNoUIData.DlgYesNoType == DlgYesNoType.Confirm);
        // Only the UIButton component is toggled. The back button's GameObject stays active.
        backButton.enabled = mDlgYesNoUIData.enableBack;
    }

    public void OnCloseWindow()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    public void OnClickOKButton()
    {
        OnCloseWindow();

        // Checks the data's callback but invokes the ClickEvent copy set in OnOpen.
        if (mDlgYesNoUIData.ClickEvent != null)
        {
            // 1 means confirm. DlgWeekyGoodsPanel.OnQuitDlg closes only on 1.
            ClickEvent(1);
        }
    }

    public void OnClickCancelButton()
    {
        OnCloseWindow();

        if (mDlgYesNoUIData.ClickEvent != null)
        {
            ClickEvent(0);
        }
    }
}
