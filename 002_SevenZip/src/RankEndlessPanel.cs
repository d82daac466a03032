/*
 * Two leaderboard UI pieces. RankItemBase fills one reusable row from a rank entry and shows the
 * score, battle power or level label according to the board type. When clicked, it sends a query
 * about that row's player. RankEndlessPanel shows the endless board ten rows at a time: Init
 * builds a pool of ten rows, and OnOpen counts the pages and shows page 0. Drag release and the
 * my-position and top buttons all rebind the pool through RefreshPanel. These calls share the
 * current page, the page total and a one-shot flag that asks the next refresh to scroll to the
 * player's own row.
 */
using UnityEngine;
using System.Collections.Generic;



public class RankItemBase : MonoBehaviour
{
	public UILabel RankLabel;
	public UILabel NameLabel;
	public UITexture IconSprite;
	public UISprite BGFrameSprite;
	public UISprite BGSprite;
	public UISprite RankIcon;
	public UILabel LevelLabel;
	public UILabel ScoreLabel;
	public UILabel CombatLabel;
	public UILabel LevelCombatLable;
	/// <summary>
	/// Set by InitItem; OnClickItem reads its playerId to query that player.
	/// </summary>
	private BaseRankData mBaseRankData;



	/// <summary>
	/// Used when the row's playerId equals the current player's ID; bgHight is used for every other
	/// row.
	/// </summary>
	private string bgNormal = "tongyong_touminghui02";
	private string bgHight = "tujian_background_kapai02";


	/// <summary>
	/// Casts the entry to the subtype that matches rankType, so a Compete or Combat call given a
	/// plain BaseRankData throws InvalidCastException. Any other rank type only stores the entry
	/// and leaves the row's widgets as they were.
	/// </summary>
	public void InitItem(RankType rankType,BaseRankData tBaseData)
	{
		mBaseRankData = tBaseData;
		switch(rankType)
		{
		case RankType.Compete:
			BaseRankCompeteData tData = (BaseRankCompeteData)tBaseData;
			InitByCompeteData(tData);
			break;
		case RankType.Combat:
			BaseRankCombatData tCombatData = (BaseRankCombatData)tBaseData;
			InitByCombatData(tCombatData);
			break;
		case RankType.PlayerLevel:
			BaseRankData tRelicData = tBaseData;
			InitByBaseData(tRelicData);
			break;
		}
		
	}

	/// <summary>
	/// Each Init method shows exactly one of ScoreLabel, CombatLabel or LevelLabel and hides the
	/// other two. This matters because the same pooled row can show a different board after a tab
	/// switch.
	/// </summary>
	private void InitByCompeteData(BaseRankCompeteData tData)
	{
		RankLabel.text = tData.rank.ToString();
		NameLabel.text = tData.name;
		BGFrameSprite.spriteName = NounMapper.GetRankBGSprite(tData.rank);
		IconSprite.mainTexture = ResourceLoader.loadHeroIcon(tData.Icon);
		BGSprite.spriteName = tData.playerId == PlayerDetailData.getCurrent().playerID ? bgNormal : bgHight;
		BGSprite.gameObject.SetActive(true);
		RankIcon.spriteName = GetRankIcon(tData.rank);
		// Visible for ranks of 3 and below; GetRankIcon has sprite names only for ranks 1, 2 and
		// 3.
		RankIcon.gameObject.SetActive(tData.rank<=3);
		RankIcon.MakePixelPerfect();
		ScoreLabel.text = tData.score.ToString();
		ScoreLabel.gameObject.SetActive(true);
		LevelLabel.gameObject.SetActive(false);
		CombatLabel.gameObject.SetActive(false);
	}

	public void InitByCombatData(BaseRankCombatData tData)
	{
		RankLabel.text = tData.rank.ToString();
		NameLabel.text = tData.name;
		BGFrameSprite.spriteName = NounMapper.GetRankBGSprite(tData.rank);
		IconSprite.mainTexture = ResourceLoader.loadHeroIcon(tData.Icon);
		BGSprite.spriteName = tData.playerId == PlayerDetailData.getCurrent().playerID ? bgNormal : bgHight;
		BGSprite.gameObject.SetActive(true);
		RankIcon.spriteName = GetRankIcon(tData.rank);
		RankIcon.gameObject.SetActive(tData.rank<=3);
		RankIcon.MakePixelPerfect();
		CombatLabel.text = tData.battlePower.ToString();
		CombatLabel.gameObject.SetActive(true);
		LevelLabel.gameObject.SetActive(false);
		ScoreLabel.gameObject.SetActive(false);
	}

	public void InitByBaseData(BaseRankData tData)
	{
		RankLabel.text = tData.rank.ToString();
		NameLabel.text = tData.name;
		BGFrameSprite.spriteName = NounMapper.GetRankBGSprite(tData.rank);
		IconSprite.mainTexture = ResourceLoader.loadHeroIcon(tData.Icon);
		BGSprite.spriteName = tData.playerId == PlayerDetailData.getCurrent().playerID ? bgNormal : bgHight;
		BGSprite.gameObject.SetActive(true);
		RankIcon.spriteName = GetRankIcon(tData.rank);
		RankIcon.gameObject.SetActive(tData.rank<=3);
		RankIcon.MakePixelPerfect();
		// The level board also fills LevelCombatLable with the entry's Combat value, but this
		// method leaves that label's visibility unchanged.
		LevelLabel.text = Tools.ToLevelString(tData.level);
		LevelCombatLable.text = tData.Combat.ToString();
		LevelLabel.gameObject.SetActive(true);
		ScoreLabel.gameObject.SetActive(false);
		CombatLabel.gameObject.SetActive(false);
	}



	/// <summary>
	/// The wait tip opens before the query is sent. RankPanel's handler for the competitor-data
	/// response closes the tip and opens the player info window.
	/// </summary>
	public void OnClickItem()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		QueryCompetitorData.RequestQueryCompetitorData(mBaseRankData.playerId);
	}



	


	/// <summary>
	/// Maps ranks 1, 2 and 3 to medal sprite names; any other rank yields an empty string.
	/// </summary>
	public static string GetRankIcon(int tRank)
	{
		string spriteName = string.Empty;
		switch(tRank)
		{
		case 1:
			spriteName = "paihangbang_jinbei";
			break;		
		case 2:
			spriteName = "paihangbang_yinbei";
			break;		
		case 3:
			spriteName = "paihangbang_tongbei";
			break;		
		}
		return spriteName;
	}

}




public class RankEndlessPanel : UIWindow
{
	public TweenScale mTweenScale;
	public UIScrollView mScrollView;
	public UIPanel mScrollPanel;
	public UIGrid mGrid;
	public GameObject mRankItemPref;
	private List<RankEndlessItem> mInstanceItemList;
	/// <summary>
	/// Rows per page and size of the row pool built in Init; the literal 10 used in the page and
	/// scroll math assumes this value.
	/// </summary>
	private int pageCount = 10;
	private int mCurrenPage;
	private int totalPageCount;
	/// <summary>
	/// Set by OnMyPositonButton and cleared by the next RefreshPanel, which then scrolls to the
	/// player's row.
	/// </summary>
	private bool bMyPosition;
	
	
	/// <summary>
	/// The template is deactivated so it stays hidden. Clones of an inactive object start inactive,
	/// so each of the pageCount clones is switched on explicitly.
	/// </summary>
	public override void Init ()
	{
		mInstanceItemList = new List<RankEndlessItem>();
		
		mRankItemPref.gameObject.SetActive(false);
		
		for(int i = 0;i < pageCount;i ++)
		{
			GameObject item = NGUITools.AddChild(mGrid.gameObject,mRankItemPref);
			item.gameObject.SetActive(true);
			item.name = string.Format("Rank{0}",i);
			
			RankEndlessItem mItem = item.GetComponent<RankEndlessItem>();
			mInstanceItemList.Add(mItem);
		}
	}
	
	protected override void OnOpen (params object[] args)
	{
		mScrollView.onDragFinished += OnScrollDragOver;
		mScrollPanel.depth = myPanel.depth + 1;
		// Clearing first drops the CloseWindow callback left by an earlier OnCloseButton, which
		// would otherwise close the window as soon as the open tween ends.
		mTweenScale.onFinished.Clear();
		mTweenScale.PlayForward();
		// The division rounds up so a partial last page counts, so 25 entries give 3 pages and
		// ranks 21 to 25 are on the last one.
		totalPageCount = (Singleton<DataManager>.Instance.getData<RankEndlessData>().rankList.Count + pageCount - 1) / pageCount;
		RefreshPanel(0);
	}
	
	
	/// <summary>
	/// On drag release, a panel offset above 570 moves to the next page and one below -80 moves to
	/// the previous page. At either end a tip appears instead. Forward paging is also capped at
	/// page index 9, so dragging reaches at most 100 entries.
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
	/// Hides all rows, then binds one row per entry starting at page*pageCount. With 25 entries,
	/// page 2 binds entries 20 to 24 to rows 0 to 4 and leaves rows 5 to 9 hidden.
	/// </summary>
	private void RefreshPanel(int page)
	{
		mCurrenPage = page; 
		
		foreach(RankEndlessItem panelItem in mInstanceItemList)
		{
			panelItem.gameObject.SetActive(false);
		}
		
		List<BaseRankEndlessData> mDatas = Singleton<DataManager>.Instance.getData<RankEndlessData>().rankList;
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
			// Scroll fraction for the player's row within its page: rank 23 gives ((22 % 10) + 1)
			// / 10 = 0.3, and rank 20 gives 1.0, the bottom.
			float amount = ((GetMyRank() - 1 )% 10  + 1) / (float)pageCount;
			mScrollView.SetDragAmount(0,amount,false);
		}

	}
	
	/// <summary>
	/// Scans the endless list in order and returns the rank of the first entry with the current
	/// player's ID, or -1 if there is none.
	/// </summary>
	public int GetMyRank()
	{
		long playerId = PlayerDetailData.getCurrent().playerID;
		List<BaseRankEndlessData> tDatas = Singleton<DataManager>.Instance.getData<RankEndlessData>().rankList;
		
		foreach(BaseRankEndlessData cur in tDatas)
		{
			if(cur.playerId == playerId)
			{
				return cur.rank;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Rank 23 lands on page (23 - 1) / 10 = 2; the flag makes that refresh also scroll to the
	/// player's row.
	/// </summary>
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
	/// Plays the open tween backwards and closes from its onFinished callback, so the window closes
	/// only after it has shrunk.
	/// </summary>
	public void OnCloseButton()
	{
		mTweenScale.onFinished.Clear();
		mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
		mTweenScale.PlayReverse();
	}
	
	/// <summary>
	/// Removes the drag subscription added in OnOpen, so reopening does not stack a second handler.
	/// </summary>
	protected override void OnClose ()
	{
		base.OnClose ();
		
		mScrollView.onDragFinished -= OnScrollDragOver;
	}
	
}
