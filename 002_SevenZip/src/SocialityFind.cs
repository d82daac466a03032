using UnityEngine;

/// <summary>
/// Find-guild popup that searches by numeric guild id.
/// </summary>
public class SocialityFind : MonoBehaviour
{
	public UIInput mName;
	
	public TweenScale mTweenScale;

	public void OnShow()
	{
		gameObject.SetActive(true);
		
		mTweenScale.onFinished.Clear();
		
		mTweenScale.PlayForward();
	}
	
	public void OnClickClosePanel()
	{
		mTweenScale.onFinished.Clear();
		
		mTweenScale.AddOnFinished(new EventDelegate(CloseWindow));
		
		mTweenScale.PlayReverse();
	}
	
	public void OnClickFind()
	{
		if(string.IsNullOrEmpty(mName.value))
		{
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[]{Localization.Get("InputSociatyID")});
			
			return;
		}
		
		// Non-numeric or out-of-range text makes int.Parse throw. Only empty input is checked
		// above.
		int id = int.Parse(mName.value);
		
		SocialityListData.RequesstSocialityFind(id);
		
		UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}
	
	void CloseWindow()
	{
		// Clears the search text so the next open starts empty.
		mName.value = string.Empty;
		
		gameObject.SetActive(false);
	}
}
