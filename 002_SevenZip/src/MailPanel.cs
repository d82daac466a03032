/*
 * Shows the player's mailbox as a grid of MailItem rows and reuses row objects across refreshes.
 * Opening plays the scale tween and requests mail data only when the tween finishes. The mail
 * data, reward and read responses each trigger ShowPanle, which rebuilds the rows from
 * OpenMailData and repositions the grid. Clicking a row asks for it to be marked read and opens
 * the detail panel for that mail id.
 */
using UnityEngine;

public class MailPanel : UIDialog
{
    public UILabel NoneMailLabel;
    public UIGrid mGrid;
    public TweenScale mTweenScale;
    public UIPanel mScrollPanel;
    public MailInfoPanel mMainInfoPanel;

    private GameObject mMailItemPref;
    private System.Collections.Generic.List<MailItem> mInstanceList;
    private OpenMailData mOpenMailData;

    public override void Init()
    {
        // Init creates the row list and loads the row prefab, both of which RefreshPanel needs.
        mInstanceList = new System.Collections.Generic.List<MailItem>();
        mMailItemPref = Resources.Load("UIs/Mail/MailItem") as GameObject;

        // All three responses share one handler, so any of them causes a full refresh of the rows.
        AddEventHandler(MailEvent.MailDataResponse.ToString(), ShowPanle);
        AddEventHandler(MailEvent.GetMailRewardResponse.ToString(), ShowPanle);
        AddEventHandler(MailEvent.ReadMailResponse.ToString(), ShowPanle);
    }

    protected override void OnOpen(params object[] args)
    {
        mScrollPanel.depth = myPanel.depth + 1;
        mMainInfoPanel.gameObject.SetActive(false);
        mTweenScale.onFinished.Clear();
        // Requesting on tween finish delays the fetch until the panel has scaled in.
        mTweenScale.onFinished.Add(new EventDelegate(requestMailData));
        mTweenScale.PlayForward();
        mScrollPanel.GetComponent<UIScrollView>().ResetPosition();
        mGrid.repositionNow = true;
    }

    private void requestMailData()
    {
        OpenMailData.RequestMailData();
    }

    private void ShowPanle(params object[] args)
    {
        RefreshPanel();
        mGrid.repositionNow = true;
    }

    private void RefreshPanel()
    {
        // The rows always reflect the latest OpenMailData held by DataManager, not the event
        // arguments.
        mOpenMailData = DataManager.Instance.getData<OpenMailData>();

        NoneMailLabel.gameObject.SetActive(mOpenMailData.mMailDataList.Count <= 0);

        for (int i = 0; i < mOpenMailData.mMailDataList.Count; i++)
        {
            // Example: with 5 mails and 3 existing rows, rows 0 to 2 are reactivated and refilled
            // and rows 3 and 4 are created. With 2 mails, row 2 is hidden by the loop below.
            if (i < mInstanceList.Count)
            {
                MailItem tItem = mInstanceList[i];
                tItem.gameObject.SetActive(true);
                tItem.Init(mOpenMailData.mMailDataList[i]);
                tItem.ClickItemEvent = OnClickMailItemHandle;
            }
            else
            {
                GameObject tObject = NGUITools.AddChild(mGrid.gameObject, mMailItemPref) as GameObject;
                MailItem tItem = tObject.GetComponent<MailItem>();
                tItem.Init(mOpenMailData.mMailDataList[i]);
                tItem.ClickItemEvent = new EventWithOneArg<long>(OnClickMailItemHandle);
                mInstanceList.Add(tItem);
            }
        }

        // Surplus rows are deactivated rather than destroyed, so a later, longer list can reuse
        // them.
        if (mInstanceList.Count > mOpenMailData.mMailDataList.Count)
        {
            for (int i = mOpenMailData.mMailDataList.Count; i < mInstanceList.Count; i++)
            {
                mInstanceList[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnCloseButton()
    {
        mTweenScale.onFinished.Clear();
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    void OnClickMailItemHandle(long mailId)
    {
        ReadMailData.RequestReadMailData(mailId);
        // The detail panel opens right away, without waiting for the read response.
        mMainInfoPanel.OpenWindow(mailId);
    }
}
