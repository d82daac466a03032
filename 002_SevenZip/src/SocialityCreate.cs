/*
 * Scaling pop-up for creating a sociality from a typed name, a toggle shown by mCheckImg and a
 * minimum level. On show it displays the creation cost from the first entry of the constant data's
 * cost list. The create button sends all three values and opens a wait dialog. Closing plays the
 * tween backwards and clears the inputs only once it finishes.
 */
using System;
using UnityEngine;

public class SocialityCreate : MonoBehaviour
{
	public TweenScale mTweenScale;

	public GameObject mCheckImg;

	public UIInput mName;

	public UIInput mLevCondition;

	public UILabel mConsume;
	public UISprite mConsumeIcon;

	private int mMinLevel;
	// Use this for initialization
	void Start()
	{
		mLevCondition.text = "0";
	}

	public void OnShow()
	{
		gameObject.SetActive(true);

		// The level condition is reset to 0 on every show; the typed value is read on create
		// into mMinLevel, which is what gets sent.
		mMinLevel = 0;

		mLevCondition.value = mMinLevel.ToString();

        ConstMetadata constData = ConstDataStore.getDefault();
        if(constData != null)
        {
            // Only the first cost entry is shown: Value1 is the amount and Type picks the icon,
            // and any other type keeps the previous sprite.
            ResourceData data = ResourceData.FromString(constData.createCostList[0]);
            mConsume.text = data.Value1.ToString();
            if (data.Type == ResourceType.Diamond)
            {
                mConsumeIcon.spriteName = "diamond";
            }
            else if (data.Type == ResourceType.Gold)
            {
                mConsumeIcon.spriteName = "gold";
            }
            mConsumeIcon.MakePixelPerfect();
        }
		// Clearing onFinished stops a close callback left over from an earlier reverse play from
		// hiding the panel when the open tween ends.
		mTweenScale.onFinished.Clear();

		mTweenScale.PlayForward();
	}

	public void OnClickClosePanel()
	{
		mTweenScale.onFinished.Clear();

		// The hide and input reset wait until the reverse tween finishes.
		mTweenScale.AddOnFinished(new EventDelegate(CloseWindow));

		mTweenScale.PlayReverse();
	}

	/// <summary>
	/// An empty name sends nothing; unreadable level text leaves mMinLevel at 0, and the toggle is
	/// sent as its active state.
	/// </summary>
	public void OnClickCreate()
	{
		if(mName.value != string.Empty)
		{
			int.TryParse(mLevCondition.value, out mMinLevel);

			SocialityInfoData.RequestCreateSociality(mName.value,mCheckImg.activeSelf, mMinLevel);

			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
		}
	}

	public void OnClickCheck()
	{
		mCheckImg.SetActive(!mCheckImg.activeSelf);
	}

	void CloseWindow()
	{
		gameObject.SetActive(false);

		mName.value = string.Empty;

		mLevCondition.text = "0";
	}
}
