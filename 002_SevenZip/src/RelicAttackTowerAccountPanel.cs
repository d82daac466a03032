/*
 * Builds and animates the result window shown after a relic attack. A RelicAttackTowerUIData, made
 * from a tower, monster or Roushan result, arrives as the first open argument. OnOpen then reads
 * AttackPoint from the shared relic state to choose the matching attack data, fills the title,
 * honour and streak labels, and fills the reward grid with merged item counts plus any dropped
 * rune. StarShow starts the staggered tweens at once after a loss, or one second later after a
 * win. The remaining public methods open the statistics, share and rune-info windows or fire
 * exitEvent.
 */
using UnityEngine;  
using System.Collections.Generic;

/// <summary>
/// Display model for the panel. Each constructor copies the earned items into a new list and maps
/// Win == 1 to success and any other value to failure.
/// </summary>
public class RelicAttackTowerUIData
{
	public bool bSuccess;
	public List<ResourceData> RewardList;
	public int ContinuousWin;
	public long WinHonor;
	public long WinAddHonor;
	
	public int DropRuneID;
	
	public RelicAttackTowerUIData(RelicAttackTowerResultData tResultData)
	{
		RewardList = new List<ResourceData>();
		RewardList.AddRange(tResultData.EarnItemList);
		
		bSuccess = tResultData.Win == 1;
		WinHonor = tResultData.BattleGainHonour;
		WinAddHonor = tResultData.addBattleHonor;
		// Every constructor sets ContinuousWin to 0; the panel reads the streak from the stored
		// tower data instead.
		ContinuousWin = 0;
		DropRuneID = -1;
	}
	
	/// <summary>
	/// Only the monster result carries a dropped rune. The other constructors use -1, and OnOpen
	/// shows a rune only for IDs above zero.
	/// </summary>
	public RelicAttackTowerUIData(RelicAttackMonsterResultData tResultData)
	{
		RewardList = new List<ResourceData>();
		RewardList.AddRange(tResultData.EarnItemList);
		
		bSuccess = tResultData.Win == 1;
		WinHonor = tResultData.BattleGainHonour;
		WinAddHonor = tResultData.addBattleHonor;
		ContinuousWin = 0;
		DropRuneID = tResultData.DropRuneID;
	}
	
	public RelicAttackTowerUIData(RelicAttackRoushanResultData tResultData)
	{
		RewardList = new List<ResourceData>();
		RewardList.AddRange(tResultData.EarnItemList);
		
		bSuccess = tResultData.Win == 1;
		WinHonor = tResultData.BattleGainHonour;
		WinAddHonor = tResultData.addBattleHonor;
		ContinuousWin = 0;
		DropRuneID = -1;
	}
}

public class RelicAttackTowerAccountPanel : UIWindow {
	[SerializeField]
	private GameObject shareButton;
	[SerializeField]
	private GameObject shareButtonEff;
	
	public UITexture mTitleTexture;
	public UISprite mTitleSprite;
	
	public UIPanel RewardPanel;
	public UIGrid RewardGrid;
	public UILabel WinHonorLabel;
	public UILabel ContinuousWinLabel;
	
	public TweenScale mTitleScale;
	public TweenAlpha mHonourTweenAlpha;
	public TweenAlpha mItemsTweenAlpha;
	public TweenAlpha mButtonTweenAlpha;
	
	[SerializeField]
	private GameObject itemPref; 
	[SerializeField]
	private GameObject runePref;
	
	[SerializeField]
	private GameObject winEffPrefab; 
	private RelicAttackTowerUIData mUIData;
	
	
	private Dictionary<int ,int> mGetItems = new Dictionary<int ,int >();
	
	/// <summary>
	/// Listens for PlayerDetailEvent only while enabled; OnDisable removes the handler, so a
	/// disabled panel does not react.
	/// </summary>
	void OnEnable()
	{
		AddEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), ShareFinishHandler);
	}
	
	void OnDisable()
	{
		RemoveEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), ShareFinishHandler);
	}
	
	protected override void OnOpen (params object[] args)
	{
		// The first argument must be a RelicAttackTowerUIData; any other type makes the cast
		// throw.
		mUIData = (RelicAttackTowerUIData)args[0];
		// Keeps the rewards drawn above this window; for example, a window depth of 10 gives the
		// reward panel depth 11.
		RewardPanel.depth = this.myPanel.depth + 1;
			
		shareButton.gameObject.SetActive(mUIData.bSuccess&&FunctionDataStore.isFunctionOpen(57));
		
		mTitleTexture.mainTexture = mUIData.bSuccess ? 
				Resources.Load("Texture/Others/zhandou_shengli") as Texture : 
				Resources.Load("Texture/Others/zhandou_shibai") as Texture;
		mTitleTexture.MakePixelPerfect();
		mTitleSprite.spriteName = mUIData.bSuccess ? "zhandou_shengli_wenzi" : "zhandou_shibai_wenzi";
		mTitleSprite.MakePixelPerfect();
		
		// For example, WinHonor 120 and WinAddHonor 30 give (120+30), which is placed into the
		// localized GainHonour format.
		string WinHonor = "(" + mUIData.WinHonor + "+" + mUIData.WinAddHonor + ")";
		
		WinHonorLabel.text = string.Format(Localization.Get("GainHonour"), WinHonor);
		
		RelicAttackBaseData tAttackData;
		string tAttackName;
		// AttackPoint, set by the last attack handler, picks the attack data. Monster and Roushan
		// attacks clear the streak label, and any other value is handled as a tower.
		if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.MonsterPoint) 
		{
			tAttackData = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackMonsterData;
			tAttackName = "Monster";
			ContinuousWinLabel.text = string.Empty;
		} 
		else if (Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint == RelicBuildingType.RoushanPoint) 
		{
			tAttackData = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackRoushanData;
			tAttackName = "Roushan";
			ContinuousWinLabel.text = string.Empty;
		} 
		else 
		{
			tAttackData = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackTowerData;
			tAttackName = ((RelicAttackTowerData)tAttackData).mEmeryData.EmeryName;
			
			int tContinuousWin = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackTowerData.WinContinuous;
			
			string tContinuousWinText1 = mUIData.bSuccess ? 
				string.Format(Localization.Get("RelicAttackWin"), tAttackName) : 
				string.Format(Localization.Get("RelicAttackLose"), tAttackName);
			// After a win, the streak suffix shows WinContinuous + 1 only when the streak is at
			// least 1 and Mode is 1, so a stored 2 reads 3. After a loss, it shows the stored
			// streak when that is at least 1.
			string tContinuousWinText2 = string.Empty;
			if (mUIData.bSuccess) 
			{
				if (tContinuousWin >= 1 && tAttackData.Mode == 1) 
				{
					tContinuousWinText2 = string.Format(Localization.Get("RelicAttackGainWins"), (tContinuousWin + 1));
				}
			} 
			else 
			{
				if (tContinuousWin >= 1) 
				{
					tContinuousWinText2 = string.Format(Localization.Get("RelicAttackLoseWins"), tContinuousWin);
				}
			}
			ContinuousWinLabel.text = tContinuousWinText1 + tContinuousWinText2;
		}
		
		// Only Item entries reach the grid. For example, two entries for item 1001 with counts 2
		// and 3 become one cell of 5.
		foreach (ResourceData tCell in mUIData.RewardList) 
		{
			if (tCell.Type == ResourceType.Item) 
			{
				if (mGetItems.ContainsKey(tCell.Value1)) 
				{
					mGetItems[tCell.Value1] += tCell.Value2;
				} 
				else 
				{
					mGetItems.Add(tCell.Value1, tCell.Value2);
				}
			}
		}
		
		if (mGetItems.Count > 0) 
		{
			foreach (KeyValuePair<int ,int> tCell in mGetItems) 
			{
				GameObject assistantItemObj = NGUITools.AddChild(RewardGrid.gameObject, itemPref);
				assistantItemObj.GetComponent<TimeAccountItem>().configRewardCell(tCell.Key, tCell.Value);
				RewardGrid.Reposition();
			}
		}
		
		
		if (mUIData.DropRuneID > 0) 
		{
			GameObject runeItemObj = NGUITools.AddChild(RewardGrid.gameObject, runePref);
			RuneAccountItem runeItem = runeItemObj.GetComponent<RuneAccountItem>();
			runeItem.ClickEvent = OnClickRuneHandler;
			runeItem.InitItem(mUIData.DropRuneID);
			RewardGrid.Reposition();
		}
		// The grid is filled either way, but the reward panel is shown only after a win.
		RewardPanel.gameObject.SetActive(mUIData.bSuccess);
		
		StarShow();
	}
	
	private void ShareFinishHandler(params object[] args)
	{
		shareButtonEff.SetActive(!PlayerDetailData.getCurrent().hasShared);
	}
	
	private void showShareButton()
	{
		shareButton.SetActive(FunctionDataStore.isFunctionOpen(57));
		shareButtonEff.SetActive(!PlayerDetailData.getCurrent().hasShared);
	}
	
	public void StarShow()
	{
		
		// Invoke looks up PlayAnimation by name one second later, so renaming that method silently
		// drops the tweens after a win.
		if (mUIData.bSuccess) 
		{
			Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Win);
			GameObject win = (GameObject)Instantiate(winEffPrefab,Vector3.zero,Quaternion.identity);
			// wait for the win animation end
			Invoke("PlayAnimation", 1);
		} 
		else 
		{
			PlayAnimation();
		}
	}
	
	
	/// <summary>
	/// Chains four tweens by delay. The title scales up from zero over 0.3s. The honour, items and
	/// buttons then fade in from alpha 0 over 0.5s each, starting at 0.3s, 0.8s and 1.3s, so the
	/// sequence ends at 1.8s.
	/// </summary>
	public void PlayAnimation()
	{
		mTitleScale.delay = 0;
		mTitleScale.duration = 0.3f;
		mHonourTweenAlpha.delay = mTitleScale.duration;
		mHonourTweenAlpha.duration = 0.5f;
		mItemsTweenAlpha.delay = mTitleScale.duration + mHonourTweenAlpha.duration;
		mItemsTweenAlpha.duration = 0.5f;
		mButtonTweenAlpha.delay = mTitleScale.duration + mHonourTweenAlpha.duration + mItemsTweenAlpha.duration;
		mButtonTweenAlpha.duration = 0.5f;
		
		mTitleScale.from = Vector3.zero;
		mHonourTweenAlpha.from = 0;
		mItemsTweenAlpha.from = 0;
		mButtonTweenAlpha.from = 0;
		
		mTitleScale.PlayForward();
		mHonourTweenAlpha.PlayForward();
		mItemsTweenAlpha.PlayForward();
		mButtonTweenAlpha.PlayForward();
	}
	
	public event EventWithNoArgs exitEvent;
	
	public void showDamage()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.StatisticsPanel);
	}

	/// <summary>
	/// Closing only fires exitEvent; with no subscriber, the button does nothing.
	/// </summary>
	public void OnCloseButton () {
		if (exitEvent != null) {
			exitEvent();	
		}
	}
	
	public void OnShareButton()
	{
		// The share text is the localization key given by shareTextID of share content 7.
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipShare, Localization.Get(ShareContentDataStore.getDataByShareContentID(7).shareTextID.ToString ()));
	}
	
	public void OnClickRuneHandler(int pRuneId)
	{
		RuneInfoUIData tData = new RuneInfoUIData(ShowRuneUIType.Account);
		tData.RuneId = pRuneId;
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgRuneInfo, tData);
	}
}
