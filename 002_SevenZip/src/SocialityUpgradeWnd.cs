/*
 * Shows a guild-upgrade panel. OnShow stores the info data, requests asset counts and opens a wait
 * tip; the panel is filled in when the SocialityAssetsRequest event reaches RefreshPanel while the
 * object is enabled. RefreshPanel checks exp, gold and the first required item against the upgrade
 * metadata, colours each row green or red, and enables the upgrade button only when all three are
 * met.
 */
using UnityEngine;

public class SocialityUpgradeWnd : MonoNotifier {
	public UILabel mName;
	public UILabel mLevel;
	public UILabel mGold;
	public GameObject mItemRoot;
	public UIProgressBar mProgress;
	public UILabel mExp;
	public ItemIconNormal UpdateNeedItem;
	public UILabel UpdateNeedItemCountLabel;
	public TweenScale mTweenScale;
	/// <summary>
	/// Set in RefreshPanel when the metadata lists no required item; ClickUpgrade then shows a
	/// max-level tip instead of sending a request.
	/// </summary>
	private bool isMaxLev = false;

	private SocialityInfoData mInfoData = null;
	public UIButton UpdateButton = null;
	public UISprite ExpFlagSprite = null;
	public UISprite PropertyFlagSprite = null;
	public UISprite ItemFlagSprite = null;
	public UISprite ExpBGSprite = null;
	public UISprite PropertyBGSprite = null;
	public UISprite ItemBGSprite = null;
	//是否达到需求
	private bool mBSatifyExp = false;
	private bool mBSatisifyGold = false;
	private bool mBSatifyItem = false;
	public void OnShow(SocialityInfoData mData){


		RequestAssers();
		mInfoData = mData;
		mName.text  = mInfoData.guildName;
		mLevel.text = mInfoData.level.ToString();
		// Clearing here drops any CloseWindow callback left by a previous close, so playing
		// forward does not hide the panel.
		mTweenScale.onFinished.Clear();
		mTweenScale.PlayForward();
		gameObject.SetActive(true);
	}

	void RequestAssers(){
		
		SocialityAssetsData.RequestAssets();
		
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
	}

	/// <summary>
	/// Event handler; args are ignored and nothing is updated when pUpgradeData is null.
	/// </summary>
	void RefreshPanel(params object[] args){
				
		SocialityUpgradeMetadata mUpgradeData = mInfoData.pUpgradeData;
		// With exp 150 and lvUpExp 300 the bar shows 0.5 and the label reads 150/300 in red.
		if(mUpgradeData != null){
			//进度条
			mProgress.value = ((float)mInfoData.exp) / ((float)mUpgradeData.lvUpExp);
			//进度值
			mBSatifyExp = mInfoData.exp>=mUpgradeData.lvUpExp;
			mExp.text = mBSatifyExp ? Tools.ChangeColor(mInfoData.exp.ToString() + "/" + mUpgradeData.lvUpExp.ToString(), TextColor.Green) : Tools.ChangeColor(mInfoData.exp.ToString() + "/" + mUpgradeData.lvUpExp.ToString(), TextColor.Red);
            ExpFlagSprite.spriteName = mBSatifyExp ? "OK" : "NotOK";
            // The same green and red backgrounds mark met and unmet rows for all three
            // requirements.
            ExpBGSprite.color = mBSatifyExp ? UsefulMath.color256(0, 140, 0, 204) : UsefulMath.color256(189, 41, 38, 204);

			//更显资金
			mBSatisifyGold = ( mInfoData.gold >= mUpgradeData.lvUpCost );
			mGold.text = mBSatisifyGold ? Tools.ChangeColor(mInfoData.gold.ToString() + "/" + mUpgradeData.lvUpCost.ToString(), TextColor.Green) : Tools.ChangeColor( mInfoData.gold.ToString() + "/" + mUpgradeData.lvUpCost.ToString(),TextColor.Red);
            PropertyFlagSprite.spriteName = mBSatisifyGold ? "OK" : "NotOK";
            PropertyBGSprite.color = mBSatisifyGold ? UsefulMath.color256(0, 140, 0, 204) : UsefulMath.color256(189, 41, 38, 204);

			//需求道具
			if(mUpgradeData.lvUpItem.Length > 0){
				// Only the first entry is checked; Value1 is the item id for the icon and count
				// lookup, Value2 the required count.
				ResourceData data = ResourceData.FromString(mUpgradeData.lvUpItem[0]);
				if (data.Type == ResourceType.Item){
					UpdateNeedItem.InitItemIcon(data.Value1, true);
					
					int lNeedCount = data.Value2;
					
					int mItemCount = SocialityAssetsData.GetAssetCount(data.Value1);
					
					mBSatifyItem = mItemCount >= lNeedCount;
					
					UpdateNeedItemCountLabel.text = mBSatifyItem ? Tools.ChangeColor(mItemCount.ToString() + "/" + data.Value2.ToString(),TextColor.Green) : Tools.ChangeColor(mItemCount.ToString() + "/" + data.Value2.ToString(),TextColor.Red);
					ItemFlagSprite.spriteName = mItemCount >= lNeedCount ? "OK" : "NotOK";

										ItemBGSprite.color = mBSatifyItem ? UsefulMath.color256(0, 140, 0, 204) : UsefulMath.color256(189, 41, 38, 204);
				}
			}else{
				// An empty item list means max level, so the item row is hidden.
				isMaxLev = true;
				mItemRoot.SetActive(false);
			}
			UpdateButton.isEnabled = mBSatifyExp && mBSatisifyGold && mBSatifyItem;
		}
	}

	//关闭界面
	public void OnClickClosePanel(){

		mTweenScale.onFinished.Clear();
		// CloseWindow runs only after the reverse tween finishes, deactivating the object and so
		// unregistering the handler.
		mTweenScale.AddOnFinished(new EventDelegate(CloseWindow));
		mTweenScale.PlayReverse();
	}
	
	public void ClickUpgrade(){

		if( isMaxLev ){
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("SociatyMaxLev"));
			return;
		}

		SocialityUpgradeData.RequestSocialityUpgrade();
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
	}

	void CloseWindow(){
		gameObject.SetActive(false);

	}

	void OnEnable(){
		// Registration is paired with OnDisable so RefreshPanel only runs while the panel is
		// active.
		AddEventHandler(SocialityEvent.SocialityAssetsRequest.ToString(),RefreshPanel);
	}

	void OnDisable(){
		RemoveEventHandler(SocialityEvent.SocialityAssetsRequest.ToString(),RefreshPanel);
	}
}
