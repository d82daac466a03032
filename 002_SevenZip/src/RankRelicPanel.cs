/*
 * Shows the relic leaderboard ten rows at a time in a window that scales in and out with a tween.
 * Init builds a pool of ten rows, and OnOpen counts the pages and shows page 0. Drag release and
 * the my-position and top buttons all rebind the rows through RefreshPanel. These calls share the
 * current page, the total pages and a one-shot scroll-to-me flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankRelicPanel : UIWindow
{
	public TweenScale mTweenScale;
	public UIScrollView mScrollView;
	public UIPanel mScrollPanel;
	public UIGrid mGrid;
	public GameObject mRankItemPref;
	private List<RankRelicItem> mInstanceItemList;
	private int pageCount = 10;
	private int mCurrenPage;
	private int totalPageCount;
	private bool bMyPosition;
	
	
	public override void Init ()
	{
		mInstanceItemList = new List<RankRelicItem>();
		
		mRankItemPref.gameObject.SetActive(false);
		
		for(int i = 0;i < pageCount;i ++)
		{
			GameObject item = NGUITools.AddChild(mGrid.gameObject,mRankItemPref);
			item.gameObject.SetActive(true);
			item.name = string.Format("Rank{0}",i);
			
			RankRelicItem mItem = item.GetComponent<RankRelicItem>();
			mInstanceItemList.Add(mItem);
		}
	}
	
	protected override void OnOpen (params object[] args)
	{
		mScrollView.onDragFinished += OnScrollDragOver;
		mScrollPanel.depth = myPanel.depth + 1;
		// Clearing first removes the CloseWindow callback added by an earlier close, so the open
		// tween does not close the window.
		mTweenScale.onFinished.Clear();
		mTweenScale.PlayForward();
		// A trailing partial page is counted; 15 entries give 2 pages, so rank 11 and
		// below can be reached by dragging.
		totalPageCount = (Singleton<DataManager>.Instance.getData<RankRelicData>().rankList.Count + pageCount - 1) / pageCount;
		RefreshPanel(0);
	}
	
	
	/// <summary>
	/// Releasing with the panel offset above 570 moves forward and below -80 moves back. Tips
	/// appear at the first and last page, and forward paging is also capped at page index 9.
	/// </summary>
	public void OnScrollDragOver()
	{
		if(mScrollPanel.transform.localPosition.y > 570)
		{
			if(mCurrenPage < totalPageCount - 1)
			{
				int index = mCurrenPage + 1;
				
				index = Mathf.Max(index,0);
				if(index > 9)
				{
					Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal,Localization.Get("MaxRank"));
					return;
				}
				
				mCurrenPage = index;
				RefreshPanel(mCurrenPage);
			}
			else
			{
				Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal,Localization.Get("LastPage"));
			}
		}
		else if(mScrollPanel.transform.localPosition.y < -80)
		{
			if(mCurrenPage > 0)
			{
				int index = mCurrenPage - 1;
				index = Mathf.Max(index,0);
				
				mCurrenPage = index;
				RefreshPanel(mCurrenPage);
			}
			else
			{
				Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal,Localization.Get("FirstPage"));
			}
		}
	}

	
	/// <summary>
	/// Hides every row, then binds rows only for entries from page*pageCount on. Page 1 of 15
	/// entries shows entries 10 to 14 in rows 0 to 4 and leaves the rest hidden.
	/// </summary>
	private void RefreshPanel(int page)
	{
		mCurrenPage = page; 
		
		foreach(RankRelicItem panelItem in mInstanceItemList)
		{
			panelItem.gameObject.SetActive(false);
		}
		
		List<BaseRankRelicData> mDatas = Singleton<DataManager>.Instance.getData<RankRelicData>().rankList;
		int startIndex = mCurrenPage * pageCount;

		for(int i = 0; i < pageCount; i ++)
		{
			if(i < mInstanceItemList.Count && startIndex + i < mDatas.Count)
			{
				mInstanceItemList[i].gameObject.SetActive(true);
				mInstanceItemList[i].InitItem(mDatas[startIndex + i]);
			}
			else
			{
				mInstanceItemList[i].gameObject.SetActive(false);
			}
		}
		
		mGrid.Reposition();
		mScrollView.ResetPosition();
		
		if(bMyPosition)
		{
			bMyPosition = false;
			mScrollView.ResetPosition();
			// Fraction down the page for the player's row: rank 14 gives ((13 % 10) + 1) / 10 =
			// 0.4.
			float amount = ((GetMyRank() - 1 )% 10  + 1) / (float)pageCount;
			mScrollView.SetDragAmount(0,amount,false);
		}
	}
	
	/// <summary>
	/// Returns the rank of the first entry with the current player's ID, or -1 if the player is not
	/// listed.
	/// </summary>
	public int GetMyRank()
	{
		long playerId = PlayerDetailData.getCurrent().playerID;
		List<BaseRankRelicData> tDatas = Singleton<DataManager>.Instance.getData<RankRelicData>().rankList;
		
		foreach(BaseRankRelicData cur in tDatas)
		{
			if(cur.playerId == playerId)
			{
				return cur.rank;
			}
		}
		
		return -1;
	}
	
	public void OnMyPositonButton()
	{
		if(GetMyRank() == -1)
		{
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal,Localization.Get("NotInRank"));
		}
		else
		{
			bMyPosition = true;
			int rank = GetMyRank();
			// Rank 20 gives page 1; a jump bypasses totalPageCount and goes straight to the
			// player's page.
			int page = (rank - 1) / 10;
			RefreshPanel(page);
		}
	}
	
	public void OnTopPositionButton()
	{
		RefreshPanel(0);
		mGrid.Reposition();
		mScrollView.ResetPosition();
	}
	
	
	/// <summary>
	/// The window closes from the reverse tween's onFinished callback, after the shrink has played.
	/// </summary>
	public void OnCloseButton()
	{
		mTweenScale.onFinished.Clear();
		mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
		mTweenScale.PlayReverse();
	}
	
	/// <summary>
	/// Drops the drag subscription from OnOpen, so reopening does not add a second one.
	/// </summary>
	protected override void OnClose ()
	{
		base.OnClose ();
		
		mScrollView.onDragFinished -= OnScrollDragOver;
	}
	
}
