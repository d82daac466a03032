/*
 * Gold donation pop-up. The amount is chosen in whole steps of mMultipleCount gold, and the
 * request sends the number of steps rather than the gold. The step size comes from the first
 * contribution entry of the donation data. The step cap is the sociality's maximum donation
 * divided by the step. Add, minus, max and typed input all move mCurChangeCnt and redraw through
 * SetGold. A separate button donates a fixed 100000 gold in one go.
 */
using UnityEngine;

public class SocialityDonateGoldWnd : MonoNotifier
{
	public UIInput mInput;
	public UILabel mGoldLabel;
	public UILabel mContributeLabel;
	public UILabel mRatioLabel;
	public TweenScale mTweenScale;
	public UILabel OwnCoinLabel;
	public UIButton mOnceButton;
	
	private int mGold;
	private int nDonateId;
	private int nMaxDonateGold;//帮会最大捐献金币数目 

	private SocialityDonateMetadata mGoldMetaData;
	private SocialityInfoData mInfoData;

	private bool mIsInit;

    /// <summary>
    /// Gold per step; it stays at its last value (1 at first) when the first contribution entry is
    /// not gold.
    /// </summary>
    private int mMultipleCount = 1;
    /// <summary>
    /// Step cap: with maxDonateGold 10000 and a step of 1000 the cap is 10.
    /// </summary>
    private int mChangeCountCnt = 1;
    /// <summary>
    /// Current number of steps; the amount shown is mMultipleCount times this.
    /// </summary>
    private int mCurChangeCnt = 1;

	public void OnShow(int pDonateId)
	{
		nDonateId=pDonateId;
		mInfoData = SocialityInfoData.getCurrent();

		mGoldMetaData = SocialityDonateDataStore.getDataById(pDonateId);
		mContributeLabel.text = mInfoData.donateGold.ToString()+"/"+mInfoData.maxDonateGold.ToString();
		ResourceData data = ResourceData.FromString(mGoldMetaData.contributionList[0]);
        if (data.Type == ResourceType.Gold)
        {
            mMultipleCount = data.Value1;
        }
		// Integer division drops any remainder, so the cap never exceeds the maximum donation.
		mChangeCountCnt = mInfoData.maxDonateGold/mMultipleCount;
        mCurChangeCnt = 1;

		SetGold(mMultipleCount);
		
		mRatioLabel.text = string.Format(Localization.Get("DonateTips"),mMultipleCount,mGoldMetaData.reward);

		SetGold(mMultipleCount);
		
		gameObject.SetActive(true);

        OwnCoinLabel.text = string.Format(Localization.Get("CurrentOwnCoin"), PlayerDetailData.getCurrent().gold);
        // The one-shot donation needs at least 100000 gold on hand.
        mOnceButton.isEnabled = PlayerDetailData.getCurrent().gold >= 100000;
		
		// Clearing onFinished drops the OnHide added by an earlier OnCloseBtn; otherwise the
		// window would hide as soon as the open tween ended.
		mTweenScale.onFinished.Clear();

		mTweenScale.PlayForward();
	}

	public void OnHide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Updates only the contribution label from a fresh donation reply; the step cap is not
	/// recalculated.
	/// </summary>
	public void RefreshDonate(SocialityDonateData mData)
	{
		mContributeLabel.text = mData.donateGold.ToString()+"/"+mData.maxDonateGold.ToString();
	}

	
	public void OnClickAdd()
	{
        if (mCurChangeCnt < mChangeCountCnt)
		{
            mCurChangeCnt += 1;

            SetGold(mMultipleCount * mCurChangeCnt);
		}
	}

	public void OnClickMinus()
	{

        if (mCurChangeCnt > 1)
		{
            mCurChangeCnt -= 1;

            SetGold(mMultipleCount * mCurChangeCnt);
		}
	}


	public void OnClickMax()
	{
        if (mCurChangeCnt != mChangeCountCnt)
		{
			// Max uses the lower of the remaining donation room and the player's gold. For
			// example, with 3500 room, 10000 gold and a step of 1000, it gives 3 steps shown as
			// 3000. Less than one step of room gives 0 steps.
			int MaxNum = (int)Mathf.Min(mInfoData.maxDonateGold-mInfoData.donateGold,PlayerDetailData.getCurrent().gold);
            mCurChangeCnt = MaxNum / mMultipleCount;
            SetGold(mMultipleCount * mCurChangeCnt);
		}
	}

	public void OnSubmit()
	{
		// Unreadable input counts as 0, which is then kept to one step.
		int num;
		int.TryParse(mInput.value, out num);
        if (num != mMultipleCount * mCurChangeCnt)
		{
            // Typed amounts are rounded down to a whole step and kept between 1 and the step cap.
            // For example, 2500 with a step of 1000 becomes 2 steps, shown as 2000.
            mCurChangeCnt = Mathf.Clamp(num / mMultipleCount, 1, mChangeCountCnt);
            SetGold(mMultipleCount * mCurChangeCnt);
		}

	}

	public void OnCloseBtn()
	{
		mTweenScale.onFinished.Add (new EventDelegate(OnHide));
		mTweenScale.PlayReverse();
	}

	public void OnClickOk()
	{
        // Nothing is sent unless the player can afford the whole amount.
        if (mMultipleCount * mCurChangeCnt <= PlayerDetailData.getCurrent().gold)
		{
			OnCloseBtn();
            SocialityDonateData.RequestDonate(nDonateId, mCurChangeCnt);
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		}
	}

	public void OnDonateOnce()
	{
        // Sends 100000 gold as a step count; with a step of 1000 that is 100 steps.
        SocialityDonateData.RequestDonate(nDonateId, 100000 / mMultipleCount);
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		OnCloseBtn();
	}


	/// <summary>
	/// mInput shows the amount, and mGoldLabel turns red when the player holds less gold than it
	/// and yellow otherwise.
	/// </summary>
	private void SetGold(int number)
	{
		mInput.value = number.ToString();

		if(PlayerDetailData.getCurrent().gold < number)
		{
			mGoldLabel.color = new Color(1.0f,0,0);
		}
		else
		{
			mGoldLabel.color = new Color(0.88f,0.88f,0.07f);
		}
	}
}
