/*
 * Opens and closes a social apply-list panel with a scale tween: opening plays it forward and
 * requests the list when it finishes, closing plays it back and then deactivates the object. The
 * list event handler only stores data from DataManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocialityApplyList : MonoNotifier
{
	public UIScrollView mScrollView;
	public UIGrid mGrid;
	public GameObject mItemPhototype;
	public TweenScale mTweenScale;

	private SocialityApplyData mData;
	private List<SocialityApplyItemPhototype> mMemberList = new List<SocialityApplyItemPhototype>();


	void Awake()
	{
		mItemPhototype.SetActive(false);
		
		AddEventHandler(SocialityEvent.SocialityApplyListRequest.ToString(), RefreshPanel);
	}
	//显示界面
	public void OnShow()
	{
		gameObject.SetActive(true);
		
		// Clearing first keeps a CloseWindow callback left over from closing from firing after the
		// open tween.
		mTweenScale.onFinished.Clear();
		mTweenScale.AddOnFinished(new EventDelegate(RequestData));
		
		mTweenScale.PlayForward();
	}
	
	//点击关闭界面按键
	public void OnClickClosePanel()
	{
		mTweenScale.onFinished.Clear();
		mTweenScale.AddOnFinished(new EventDelegate(CloseWindow));
		
		mTweenScale.PlayReverse();
	}
	
	//刷新界面
	private void RefreshPanel(params object[] arg1)
	{
		mData = Singleton<DataManager>.Instance.getData<SocialityApplyData>();
	}
	
	//请求界面
	private void RequestData()
	{
		SocialityApplyData.RequestApplyList();
	}
	
	//关闭界面
	private void CloseWindow()
	{
		gameObject.SetActive(false);
	}
}
