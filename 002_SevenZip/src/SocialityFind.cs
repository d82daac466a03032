/*
 * Find-by-id pop-up: the typed text must parse as an integer id, which is sent as a find request
 * with a wait dialog; closing plays the tween backwards and clears the input when it ends.
 */
using UnityEngine;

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
		
		// The input is cleared only after the reverse tween finishes, inside CloseWindow.
		mTweenScale.AddOnFinished(new EventDelegate(CloseWindow));
		
		mTweenScale.PlayReverse();
	}
	
	public void OnClickFind()
	{
		// Empty or non-numeric text asks for a guild id.
		int id;
		if(!int.TryParse(mName.value, out id))
		{
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[]{Localization.Get("InputSociatyID")});
			
			return;
		}
		
		SocialityListData.RequesstSocialityFind(id);
		
		UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}
	
	void CloseWindow()
	{
		mName.value = string.Empty;
		
		gameObject.SetActive(false);
	}
}
