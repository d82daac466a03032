/*
 * Shows the sociality daily log as text in a scroll view. Opening the group raises the scroll
 * panel's depth, activates the object and sends a log request with a wait dialog. When
 * SocialityDailyLogRequest fires, RefreshPanel reads SocialityLogData from the data manager and
 * writes one line per log entry into the label.
 */
using System.Text;
using UnityEngine;

public class SocialityDailyLog : MonoNotifier
{
	private SocialityLogData mData;

	public UIScrollView mScrollView;

	public UILabel mLabel;

	public void OpenGroup()
	{
		// The scroll view's panel is set one depth above this object's panel so its content draws
		// on top.
		mScrollView.GetComponent<UIPanel> ().depth = gameObject.GetComponent<UIPanel> ().depth+1;
		
		gameObject.SetActive(true);

		RequestData();
	}

	public void CloseGroup()
	{
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		AddEventHandler(SocialityEvent.SocialityDailyLogRequest.ToString(),RefreshPanel);
	}

	void OnDisable()
	{
		RemoveEventHandler(SocialityEvent.SocialityDailyLogRequest.ToString(),RefreshPanel);
	}

	private void RefreshPanel(params object[] arg1)
	{
		mData = Singleton<DataManager>.Instance.getData<SocialityLogData>();
        // If no log data is stored, the label keeps its previous text.
        if(mData != null)
        {
            StringBuilder sb = new StringBuilder();
            foreach(SocialityLogListItem item in mData.memberList)
            {
                sb.Append(string.Format("{0:-20} {1}",item.logTime,item.message));
                sb.AppendLine();
            }
            mLabel.text = sb.ToString();
        }
	}

	private void RequestData()
	{
		SocialityLogData.RequestDailyLog();

		UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}
}
