/*
 * Item donation pop-up. It counts how many of the donation's first contribution item the player
 * holds in the bag and lets them choose between minCount and that total. Add, minus, max and typed
 * input change curCount and redraw through ShowCount. Confirming sends the count with a wait
 * dialog and closes the pop-up through the reverse tween.
 */
using UnityEngine;
public class SocialityDonateGoodsWnd : MonoBehaviour {
	public UIInput mInput;
	public ItemIconNormal Icon;
	public UILabel mGoodsNumLabel;
	public UILabel NameLabel;
	public TweenScale mTweenScale;
	public UILabel OwnLabel;
	
	private SocialityDonateMetadata mDonateMetaData;
	
	private bool mIsInit;

	private int minCount;
	private int curCount;
	private int maxCount = 1;
	private int nDonateId;

	public void OnShow(int pDonateId)
	{
		nDonateId = pDonateId;
		mDonateMetaData = SocialityDonateDataStore.getDataById(pDonateId);
		
		ResourceData data = ResourceData.FromString(mDonateMetaData.contributionList[0]);

		Icon.InitItemIcon(data.Value1);

		NameLabel.text = Localization.Get(ItemDataStore.getItemData(data.Value1).itemNameID.ToString());

		// maxCount is the bag count of the required item, so 0 when the player holds none.
		maxCount = BagData.GetItemCount(data.Value1);

		// With none held, minCount and curCount are both 0, the count shows red, and OnClickOk
		// sends nothing.
		minCount = Mathf.Min(maxCount,1);

		curCount = minCount;

		ShowCount();

        OwnLabel.text = string.Format(Localization.Get("OwnPieces"), maxCount.ToString());
		
		gameObject.SetActive(true);
		
		// The cleared onFinished keeps an OnHide from an earlier close from firing at the end of
		// the open tween.
		mTweenScale.onFinished.Clear();
		
		mTweenScale.PlayForward();
	}
	
	public void OnHide()
	{
		gameObject.SetActive(false);
	}

	public void OnClickAdd()
	{
		if(curCount < maxCount)
		{
			curCount+=1;

			ShowCount();
		}
	}

	public void OnClickMinus()
	{

		if(curCount > minCount)
		{
			curCount-=1;

			ShowCount();
		}
	}


	public void OnClickMax()
	{

		if(curCount != maxCount)
		{
			curCount = maxCount;

			ShowCount();
		}
	}


	public void OnSubmit()
	{
		// The typed count is kept between min and max; unreadable input keeps the current count.
		int num;
		if(!int.TryParse(mInput.value, out num))
		{
			num = curCount;
		}
		num = Mathf.Clamp(num, minCount, maxCount);

		if(curCount != num)
		{
			curCount = num;

			ShowCount();
		}
		
	}
	
	public void OnCloseBtn()
	{
		// OnHide is added without clearing; OnShow clears it before the next open.
		mTweenScale.onFinished.Add (new EventDelegate(OnHide));
		mTweenScale.PlayReverse();
	}
	
	public void OnClickOk()
	{
		
		if(curCount > 0)
		{
			OnCloseBtn();

			SocialityDonateData.RequestDonate(nDonateId,curCount);
						
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
		}
	}


	/// <summary>
	/// Zero shows in red and any positive count in yellow.
	/// </summary>
	private void ShowCount()
	{
		mGoodsNumLabel.text = curCount.ToString();		
		
		if(curCount > 0)
		{
			mGoodsNumLabel.color = new Color(0.88f,0.88f,0.07f);
		}
		else
		{
			mGoodsNumLabel.color = new Color(1.0f,0,0);
		}
	}

}
