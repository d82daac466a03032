/*
 * A tabbed leaderboard window with five boards. The compete, player level and combat boards share
 * one grid of ten pooled RankItemBase rows, paged ten at a time. The score-battle and sociality
 * boards are drawn by their own group objects. Choosing a tab shows data already cached in
 * DataManager or requests it, and the matching response event then switches the visible board.
 * OnClose clears all cached board data, so each opening fetches it again.
 */
using UnityEngine;
using System.Collections.Generic;



public class RankPanel : UIWindow
{
	public UIScrollView mScrollView;
	public UIPanel mScrollPanel;
	public UIGrid mGrid;
	public TabView mTableView;
	//常规排行榜
	private GameObject mRankBaseItemPref;
	private List<RankItemBase> mInstanceItemList;
	private int pageCount = 10;
	private int mCurrenPage;
	/// <summary>
	/// One-shot flag from OnMyPositonButton; the next RefreshPanel consumes it to scroll to the
	/// player's row.
	/// </summary>
	private bool bMyPostion;
	
	public GameObject mNormalRankObj;
	//比分战排行榜
	public RankScoreBattleGroup mScoreBattleGroup;

	//社交排行榜
	public RankSocialityGroup mSocialityGroup; 
	
	/// <summary>
	/// Board used by paging and the position buttons. It stays None until a normal board has been
	/// shown, and the score-battle and sociality handlers do not change it.
	/// </summary>
	RankType mCurrentRankType = RankType.None;
	
	/// <summary>
	/// Rows cloned from the Resources prefab stay inactive until RefreshPanel binds data. The
	/// normal board and score-battle group start hidden until a response picks a board.
	/// </summary>
	public override void Init ()
	{
		mTableView.chooseEvent += this.ChooseRankList;
		mInstanceItemList = new List<RankItemBase>();
		mRankBaseItemPref = (GameObject)Resources.Load("UIs/Rank/RankItemBase");
		
		for(int i = 0;i < pageCount;i ++)
		{
			GameObject item = NGUITools.AddChild(mGrid.gameObject,mRankBaseItemPref);
			item.name = string.Format("RankBase{0}",i);
			RankItemBase mItem = item.GetComponent<RankItemBase>();
			mItem.gameObject.SetActive(false);
			mInstanceItemList.Add(mItem);
		}
		
		mNormalRankObj.gameObject.SetActive(false);	
		mScoreBattleGroup.CloseGroup();	
	}


	/// <summary>
	/// All response handlers are registered before any request goes out, and OnClose removes each
	/// one again.
	/// </summary>
	protected override void OnOpen (params object[] args)
	{
		Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);

		AddEventHandler(RankDataEvent.RankCombatResponse.ToString(),RankCombatHandle);
		AddEventHandler(RankDataEvent.RankCompeteResponse.ToString(),RankCompeteHandle);
		AddEventHandler(RankDataEvent.RankPlayerLevelResponse.ToString(),RankPlayerLevelHandle);
		AddEventHandler(ScoreBattleEvent.RankList.ToString(), RankScoreBattleHandle);
		AddEventHandler(RankDataEvent.RankSocilatyResponse.ToString(),RankSocialityHandle);

		AddEventHandler(CompeteEvent.QueryCompetitorDataResponse.ToString(),ShowQueryPlayerHandle);
		
		mScrollView.onDragFinished += OnScrollDragOver;
		mScrollPanel.depth = myPanel.depth + 1;
		// The scroll panels of the shared list and of both groups draw one depth above this
		// window's panel.
		mScoreBattleGroup.mScrollPanel.depth = myPanel.depth + 1;
		mSocialityGroup.mScrollPanel.depth = myPanel.depth + 1;
		RequesetData();
	}

	/// <summary>
	/// Each normal-board handler shows page 0 of its board in the shared grid and hides both
	/// groups. It runs on the response event, or directly from ChooseRankList when the data is
	/// cached.
	/// </summary>
	private void RankCompeteHandle(params object[] args)
	{
		RefreshPanel(RankType.Compete,0);
		mNormalRankObj.gameObject.SetActive (true);	
		mScoreBattleGroup.CloseGroup();	
		mSocialityGroup.CloseGroup();

	}

	private void RankCombatHandle(params object[] args)
	{
		RefreshPanel(RankType.Combat,0);
		mNormalRankObj.gameObject.SetActive (true);	
		mScoreBattleGroup.CloseGroup();	
		mSocialityGroup.CloseGroup();

	}

	private void RankPlayerLevelHandle(params object[] args)
	{
		RefreshPanel(RankType.PlayerLevel,0);
		mNormalRankObj.gameObject.SetActive (true);	
		mScoreBattleGroup.CloseGroup();	
		mSocialityGroup.CloseGroup();

	}

	/// <summary>
	/// These two boards draw in their own groups, so only the shared grid is hidden and
	/// mCurrentRankType is left unchanged.
	/// </summary>
	private void RankScoreBattleHandle(params object[] args)
	{
		mNormalRankObj.gameObject.SetActive (false);	
		mScoreBattleGroup.OpenGroup();	
		mSocialityGroup.CloseGroup();
	}


	private void RankSocialityHandle(params object[] args)
	{
		mNormalRankObj.gameObject.SetActive (false);	
		mScoreBattleGroup.CloseGroup();
		mSocialityGroup.OpenGroup();
	}
	
	/// <summary>
	/// Answers the query sent by RankItemBase.OnClickItem. It closes the wait tip, hides this
	/// window and opens the player info window, whose exit event brings this window back.
	/// </summary>
	private void ShowQueryPlayerHandle(params object[] args)
	{
		this.gameObject.SetActive(false);
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait,false);
		
		PlayerFormationPanel panel= Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.QueryPlayerInfoPanel) as PlayerFormationPanel;
		panel.exitEvent += OnQuitFormationHandle;
	}
	
	void OnQuitFormationHandle()
	{
		this.gameObject.SetActive(true);
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.QueryPlayerInfoPanel,true);
		
	}

	/// <summary>
	/// Selects the first tab and requests the compete board; its response event shows that board.
	/// </summary>
	private void RequesetData()
	{
		mTableView.setChoosedTab(0);
		RankCompeteData.RequestData();
	}



	/// <summary>
	/// Tabs map as follows: 0 compete, 1 player level, 2 combat, 3 score battle, 4 sociality. A
	/// null DataManager entry means the board has not been fetched since opening, because OnClose
	/// clears all five. In that case it is requested and the response shows it; otherwise the
	/// cached data is shown at once. Other indexes do nothing.
	/// </summary>
	public void ChooseRankList(int index)
	{
		switch(index)
		{
			
		case 0:
		{
			RankCompeteData mDatas = Singleton<DataManager>.Instance.getData<RankCompeteData>();
			if(mDatas == null)
			{
				RankCompeteData.RequestData();
			}
			else
			{
				RankCompeteHandle();
			}
			break;
		}
		case 1:
		{
			
			RankPlayerLevelData mDatas = Singleton<DataManager>.Instance.getData<RankPlayerLevelData>();
			if(mDatas == null)
			{
				RankPlayerLevelData.RequestData();
			}
			else
			{
				RankPlayerLevelHandle();
			}
			break;
		}
		case 2:
		{
			RankCombatData mDatas = Singleton<DataManager>.Instance.getData<RankCombatData>();
			
			if(mDatas == null)
			{
				RankCombatData.RequestData();
			}
			else
			{
				RankCombatHandle();
			}
			break;
		}
		case 3:
		{
			ScoreBattleRankListData mData = Singleton<DataManager>.Instance.getData<ScoreBattleRankListData>();
			if(mData == null)
			{
				ScoreBattleRankListData.RequestScoreBattleRankListData();
			}
			else
			{
				RankScoreBattleHandle();
			}
			break;
		}
		case 4:
		{
			RankSocialityData mDatas = Singleton<DataManager>.Instance.getData<RankSocialityData>();
			if(mDatas == null)
			{
				RankSocialityData.RequestData();
			}
			else
			{
				RankSocialityHandle();
			}
			break;
		}
			
		default:
			break;
		}
	}
	
	
	/// <summary>
	/// Releasing past 380 pages forward and past -80 pages back. Forward paging stops with a tip
	/// when the next page would start past the board's entries. With 25 entries, page 1 to 2 is
	/// allowed (20 &lt; 25), but page 2 to 3 is not (30 &gt;= 25). Backward paging shows no tip; on
	/// page 0 it refreshes page 0 again.
	/// </summary>
	public void OnScrollDragOver()
	{
		if(mScrollPanel.transform.localPosition.y > 380)
		{
			// As in the other panels, paging stops at the end of the board's data and at index 9.
			int index = mCurrenPage + 1;
			
			index = Mathf.Max(index,0);
			if(index > 9)
			{
				Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal,Localization.Get("MaxRank"));
				return;
			}
			// Entry count of the current board; any type other than Compete or PlayerLevel reads
			// the combat list.
			int count = mCurrentRankType == RankType.Compete ? Singleton<DataManager>.Instance.getData<RankCompeteData>().rankList.Count
				: mCurrentRankType == RankType.PlayerLevel ? Singleton<DataManager>.Instance.getData<RankPlayerLevelData>().rankList.Count
				: Singleton<DataManager>.Instance.getData<RankCombatData>().rankList.Count;
			if(index * pageCount >= count)
			{
				Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal,Localization.Get("LastPage"));
				return;
			}
			
			mCurrenPage = index;
			RefreshPanel(mCurrentRankType,mCurrenPage);
		}
		else if(mScrollPanel.transform.localPosition.y < -80)
		{
			int index = mCurrenPage - 1;
			
			index = Mathf.Max(index,0);
			
			mCurrenPage = index;
			RefreshPanel(mCurrentRankType,mCurrenPage);
		}
	}
	
	/// <summary>
	/// Records the board and page, then binds the pooled rows to that board's slice; the branches
	/// differ only in list type. Rows without an entry are hidden, so page 1 of a 15-entry board
	/// shows rows 0 to 4. None has no branch and leaves the rows as they were. The board's data
	/// must already be in DataManager, because its rankList is read directly.
	/// </summary>
	private void RefreshPanel(RankType rankType,int page)
	{
		mCurrenPage = page;
		mCurrentRankType = rankType;
		
	
		switch(rankType)
		{
		
		case RankType.Compete:
		{
			List<BaseRankCompeteData> mDatas = Singleton<DataManager>.Instance.getData<RankCompeteData>().rankList;
			int startIndex = mCurrenPage * pageCount;

			for(int i = 0; i < pageCount; i ++)
			{
				if(i < mInstanceItemList.Count)
				{
					mInstanceItemList[i].gameObject.SetActive(true);
					if(startIndex + i < mDatas.Count)
					{
						mInstanceItemList[i].InitItem(rankType,mDatas[startIndex + i]);	
					}
					else
					{
						mInstanceItemList[i].gameObject.SetActive(false);
					}
				}
			}
			break;
		}
		case RankType.PlayerLevel:
		{
			List<BaseRankData> mDatas = Singleton<DataManager>.Instance.getData<RankPlayerLevelData>().rankList;
			int startIndex = mCurrenPage * pageCount;
			
			for(int i = 0; i < pageCount; i ++)
			{
				if(i < mInstanceItemList.Count)
				{
					mInstanceItemList[i].gameObject.SetActive(true);
					if(startIndex + i < mDatas.Count)
					{
						mInstanceItemList[i].InitItem(rankType,mDatas[startIndex + i]);	
					}
					else
					{
						mInstanceItemList[i].gameObject.SetActive(false);
					}
				}
			}
			break;
		}
		case RankType.Combat:
		{
			List<BaseRankCombatData> mDatas = Singleton<DataManager>.Instance.getData<RankCombatData>().rankList;
			int startIndex = mCurrenPage * pageCount;
			
			for(int i = 0; i < pageCount; i ++)
			{
				if(i < mInstanceItemList.Count)
				{
					mInstanceItemList[i].gameObject.SetActive(true);
					if(startIndex + i < mDatas.Count)
					{
						mInstanceItemList[i].InitItem(rankType,mDatas[startIndex + i]);	
					}
					else
					{
						mInstanceItemList[i].gameObject.SetActive(false);
					}
				}
			}
			break;
		}

		}

		mGrid.Reposition();
		mScrollView.ResetPosition();

		if(bMyPostion)
		{
			bMyPostion = false;
			mScrollView.ResetPosition();
			// Same fraction as the other panels: rank 7 gives ((6 % 10) + 1) / 10 = 0.7 of the way
			// down the page.
			float amount = ((GetMyRank(rankType) - 1 )% 10  + 1) / (float)pageCount;
			mScrollView.SetDragAmount(0,amount,false);
		}
	}
	
	/// <summary>
	/// Scans the given board's list for the current player's ID and returns the first match's rank.
	/// It returns -1 when there is no match or for any other board type, including score battle and
	/// sociality.
	/// </summary>
	public int GetMyRank(RankType pRankType)
	{
		
		long playerId = PlayerDetailData.getCurrent().playerID;
		
		switch(pRankType)
		{
		case RankType.Compete:
		{
			List<BaseRankCompeteData> mDatas = Singleton<DataManager>.Instance.getData<RankCompeteData>().rankList;
			
			foreach(BaseRankCompeteData cur in mDatas)
			{
				if(cur.playerId == playerId)
				{
					return cur.rank;
				}
			}
			break;
		}
		case RankType.Combat:
		{
			List<BaseRankCombatData> mDatas = Singleton<DataManager>.Instance.getData<RankCombatData>().rankList;
			
			foreach(BaseRankCombatData cur in mDatas)
			{
				if(cur.playerId == playerId)
				{
					return cur.rank;
				}

			}
			break;
		}
		case RankType.PlayerLevel:
		{
			List<BaseRankData> mDatas = Singleton<DataManager>.Instance.getData<RankPlayerLevelData>().rankList;
			
			foreach(BaseRankData cur in mDatas)
			{
				if(cur.playerId == playerId)
				{
					return cur.rank;
				}

			}
			break;
		}
		}

		return -1;
	}
	
	/// <summary>
	/// Acts on mCurrentRankType, so after a score-battle or sociality tab it uses the last normal
	/// board shown. If no normal board has been shown, it reports not ranked. Rank 37 maps to page
	/// (37 - 1) / 10 = 3.
	/// </summary>
	public void OnMyPositonButton()
	{
		if(GetMyRank(mCurrentRankType) == -1)
		{
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal,Localization.Get("NotInRank"));
		}
		else
		{
			bMyPostion = true;
			int rank = GetMyRank(mCurrentRankType);
			int page = (rank - 1) / 10;
			RefreshPanel(mCurrentRankType,page);
		}
	}
	
	/// <summary>
	/// Returns the current board to its first page; with rank type None no rows are rebound.
	/// </summary>
	public void OnTopPositionButton()
	{
		RefreshPanel(mCurrentRankType,0);
		mGrid.Reposition();
		mScrollView.ResetPosition();
	}
	
	public void OnCloseButton()
	{
		CloseWindow();
	}
	
	/// <summary>
	/// Removes every handler added in OnOpen and restores the resource bar changed by
	/// ShowSingleResource. It also nulls all five cached boards, so ChooseRankList requests fresh
	/// data after the next opening.
	/// </summary>
	protected override void OnClose ()
	{
		base.OnClose ();
		Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
		RemoveEventHandler(RankDataEvent.RankCombatResponse .ToString(),RankCombatHandle);
		RemoveEventHandler(RankDataEvent.RankCompeteResponse .ToString(),RankCompeteHandle);
		RemoveEventHandler(RankDataEvent.RankPlayerLevelResponse .ToString(),RankPlayerLevelHandle);
		RemoveEventHandler(ScoreBattleEvent.RankList.ToString(), RankScoreBattleHandle);
		RemoveEventHandler(RankDataEvent.RankSocilatyResponse.ToString(),RankSocialityHandle);

		RemoveEventHandler(CompeteEvent.QueryCompetitorDataResponse.ToString(),ShowQueryPlayerHandle);
		
		mScrollView.onDragFinished -= OnScrollDragOver;
		
		Singleton<DataManager>.Instance.setData<RankCombatData>(null);
		Singleton<DataManager>.Instance.setData<RankCompeteData>(null);
		Singleton<DataManager>.Instance.setData<RankPlayerLevelData>(null);
		Singleton<DataManager>.Instance.setData<RankSocialityData>(null);
		Singleton<DataManager>.Instance.setData<ScoreBattleRankListData>(null);
	}
	
}
