/*
 * Shows one player row with an avatar, name, VIP, level and combat power, and either an apply
 * button or an "applied" label. The buttons report the player's FriendId through optional events,
 * and a missing event is simply ignored.
 */
using UnityEngine;

public class FriendRecommendItem : MonoBehaviour
{
	public UITexture Icon;
	public UILabel NameLabel;
	public UILabel VIPLabel;
	public UILabel LevelLabel;
	public UILabel CombatLabel;
	
	public EventWithOneArg<long> ApplyEvent;
	public EventWithOneArg<long> ViewEvent;
	
	public UIButton ApplyButton;
	public UILabel AppliedLabel;

    public BaseFriendData mDate;
	
	public void InitItem(BaseFriendData tData)
	{
		mDate = tData;
		
		Icon.mainTexture = ResourceLoader.loadHeroIcon(tData.Avatar);
		NameLabel.text = mDate.Name;
		VIPLabel.text = "VIP" + mDate.VIPLevel.ToString();
		LevelLabel.text = Tools.ToLevelString(mDate.Level);
		CombatLabel.text = mDate.Combat.ToString();
		
		// State 1 shows the applied label instead of the button; every other value shows the
		// button.
		bool bFriend = (tData.State == 1);
		
		ApplyButton.gameObject.SetActive(!bFriend);
		AppliedLabel.gameObject.SetActive(bFriend);
	}
	
	/// <summary>
	/// Called after the server confirms an application, so the row switches without being rebuilt.
	/// </summary>
	public void SetBeApplied()
	{
		ApplyButton.gameObject.SetActive(false);
		AppliedLabel.gameObject.SetActive(true);
	}
	
	public void OnApplyButton()
	{
		if(ApplyEvent != null)
		{
			ApplyEvent(mDate.FriendId);
		}
	}
	
	public void OnViewButton()
	{
		if(ViewEvent != null)
		{
			ViewEvent(mDate.FriendId);
		}
	}
}
