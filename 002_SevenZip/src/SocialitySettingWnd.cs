/*
 * Runs a settings window for the current sociality, covering its entry conditions, its rename cost
 * and the list of applicants. OnShow plays the scale tween forward, and when the tween finishes it
 * requests the applicant list and opens a wait dialog. The reply arrives as a notifier event that
 * RefreshApplyList handles. That handler, and RefreshSetting (which re-runs RefreshGroup after a
 * condition change), are registered only while the object is enabled. The approval flag lives only
 * in the active state of mCheckImg, and the minimum level lives in mMinLevel, until OnClickOk
 * sends both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocialitySettingWnd : MonoNotifier
{
    /// <summary>
    /// Its onFinished list is switched between RequestData on open and CloseWindow on close, so
    /// each path clears it first.
    /// </summary>
    public TweenScale mTweenScale;

    public GameObject mCheckImg;

    public UIInput mLevCondition;

    public UIInput SocilityNameInput;

    public UIButton RenameButton;

    public ItemIconNormal RenameTakeItem;

    public UILabel RenameTakeItemCount;

    public UIGrid mGrid;

    public UIScrollView mScrollView;

    private SocialityApplyData mData;

    public GameObject mItemPhototype;

    /// <summary>
    /// This is the last accepted minimum level and the value the input is reset to after bad text.
    /// RefreshGroup clamps it at 0, but OnClickOk stores any parsed integer, including a negative
    /// one.
    /// </summary>
    private int mMinLevel;

    /// <summary>
    /// These are pooled applicant rows that are reused across refreshes. Surplus rows are hidden
    /// rather than destroyed.
    /// </summary>
    private List<SocialityApplyItemPhototype> mMemberList = new List<SocialityApplyItemPhototype>();

	public void OnShow()
	{
		// Without this clear, a CloseWindow callback left from a previous close would deactivate
		// the window as soon as it opened.
		this.mTweenScale.onFinished.Clear();
		this.mTweenScale.onFinished.Add(new EventDelegate(new EventDelegate.Callback(this.RequestData)));
		this.mTweenScale.PlayForward();
		base.gameObject.SetActive(true);
		this.mItemPhototype.gameObject.SetActive(false);
		this.SocilityNameInput.value = SocialityInfoData.getCurrent().guildName;
		// Gives the scroll view's panel a depth one above the window's panel, so the rows draw on
		// top of it.
		this.mScrollView.GetComponent<UIPanel>().depth = base.gameObject.GetComponent<UIPanel>().depth + 1;
		this.RefreshGroup();
	}

	private void RefreshGroup()
	{
		bool flag = SocialityInfoData.getCurrent().needApproval;
		int num = SocialityInfoData.getCurrent().minApprovalLevel;
		// A negative minimum from the data is shown as 0, so -1 becomes "0".
		this.mMinLevel = ((num >= 0) ? num : 0);
		this.mLevCondition.value = this.mMinLevel.ToString();
		this.mCheckImg.SetActive(flag);
		SocialityUpgradeMetadata dataById = SocialityUpgradeDataStore.getDataById(SocialityInfoData.getCurrent().level);
		// Value1 is used as the item id and Value2 as the required count. Holding 3 of 5 shows a
		// red "3/5" and disables the button, while holding 5 of 5 shows green and enables it.
		ResourceData resourceData = ResourceData.FromString(dataById.changeNameItemCost);
		this.RenameTakeItem.InitItemIcon(resourceData.Value1, true);
		int assetCount = SocialityAssetsData.GetAssetCount(resourceData.Value1);
		this.RenameTakeItemCount.text = ((assetCount < resourceData.Value2) ? Tools.ChangeColor(assetCount.ToString() + "/" + resourceData.Value2.ToString(), TextColor.Red) : Tools.ChangeColor(assetCount.ToString() + "/" + resourceData.Value2.ToString(), TextColor.Green));
		this.RenameButton.isEnabled = (assetCount >= resourceData.Value2);
	}

	public void OnClickClosePanel()
	{
		this.mTweenScale.onFinished.Clear();
		// Because of the clear above, only CloseWindow runs when the reverse play finishes.
		this.mTweenScale.AddOnFinished(new EventDelegate(new EventDelegate.Callback(this.CloseWindow)));
		this.mTweenScale.PlayReverse();
	}

	private void CloseWindow()
	{
		base.gameObject.SetActive(false);
	}

	public void OnClickCheck()
	{
		// The image's active state is the approval flag itself; OnClickOk reads it back.
		this.mCheckImg.SetActive(!this.mCheckImg.activeSelf);
	}

	public void OnClickOk()
	{
		// Empty or non-numeric level text is not sent; the field is reset to the last valid level.
		int tLevel;
		if (!int.TryParse(this.mLevCondition.value, out tLevel))
		{
			this.mLevCondition.value = this.mMinLevel.ToString();
			return;
		}
		this.mMinLevel = tLevel;
		SocialityEnterConditionData.RequestModifyCondition(this.mCheckImg.activeSelf, this.mMinLevel);
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait, new object[0]);
	}

	public void OnRenameBtn()
	{
		ResourceData resourceData = ResourceData.FromString(SocialityUpgradeDataStore.getDataById(SocialityInfoData.getCurrent().level).changeNameItemCost);
		string text = Localization.Get(ItemDataStore.getItemData(resourceData.Value1).itemNameID.ToString());
		string format = "Sure Take {0} {1} Reanme Sociality Name?";
		string message = string.Format(format, resourceData.Value2, text);
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new object[]
		{
			new DlgYesNoUIData(new EventWithOneArg<int>(this.OnSureRenameDlg), Localization.Get("Tips"), message, DlgYesNoType.YesNo, string.Empty, string.Empty, true)
		});
	}

	private void OnSureRenameDlg(int tResult)
	{
		// Only a result of 1 sends the rename request, and any other result does nothing. The name
		// is read from the input at confirm time, not when the dialog opened.
		if (tResult == 1)
		{
			SocialityRenameData.RequestChangeName(this.SocilityNameInput.value);
		}
	}

	private void RequestData()
	{
		//get the list of the member who is apply for the sociality
		SocialityApplyData.RequestApplyList();
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait, new object[0]);
	}

	private void RefreshApplyList(params object[] args)
	{
		this.mData = Singleton<DataManager>.Instance.getData<SocialityApplyData>();
		if (this.mData == null)
		{
			return;
		}
		// Rows are reused by index. With 5 pooled rows and 3 applicants, rows 0–2 are
		// re-initialised and rows 3–4 are hidden below. With 7 applicants, 2 new rows are cloned
		// from the prototype.
		for (int i = 0; i < this.mData.memberList.Count; i++)
		{
			if (i < this.mMemberList.Count)
			{
				SocialityApplyItemPhototype socialityApplyItemPhototype = this.mMemberList[i];
				socialityApplyItemPhototype.Init(this.mData.memberList[i]);
				socialityApplyItemPhototype.gameObject.SetActive(true);
			}
			else
			{
				GameObject gameObject = NGUITools.AddChild(this.mGrid.gameObject, this.mItemPhototype);
				gameObject.SetActive(true);
				SocialityApplyItemPhototype component = gameObject.GetComponent<SocialityApplyItemPhototype>();
				component.Init(this.mData.memberList[i]);
				this.mMemberList.Add(component);
			}
		}
		if (this.mMemberList.Count > this.mData.memberList.Count)
		{
			for (int j = this.mData.memberList.Count; j < this.mMemberList.Count; j++)
			{
				this.mMemberList[j].gameObject.SetActive(false);
			}
		}
		// Re-lays out the grid, since rows were just shown, hidden or added.
		this.mGrid.Reposition();
	}

	private void RefreshSetting(params object[] arg1)
	{
		this.RefreshGroup();
	}

	private void OnEnable()
	{
		// These run on every enable, so the handlers are live before the tween's finish callback
		// calls RequestData.
		base.AddEventHandler(SocialityEvent.SocialityApplyListRequest.ToString(), new NotifyManager.StandardDelegate(this.RefreshApplyList));
		base.AddEventHandler(SocialityEvent.SocialityModifyConditionRequest.ToString(), new NotifyManager.StandardDelegate(this.RefreshSetting));
	}

	private void OnDisable()
	{
		// Removal uses new delegates built from the same target and method, which compare equal to
		// the ones added in OnEnable.
		base.RemoveEventHandler(SocialityEvent.SocialityApplyListRequest.ToString(), new NotifyManager.StandardDelegate(this.RefreshApplyList));
		base.RemoveEventHandler(SocialityEvent.SocialityModifyConditionRequest.ToString(), new NotifyManager.StandardDelegate(this.RefreshSetting));
	}
}
