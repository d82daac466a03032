/*
 * Shows one announcement row. InitItem stores the data, sets the title and picks a status sprite,
 * and OnItemButton sends the stored AnnounceId to whatever handler ButtonEvent holds.
 */
using UnityEngine;

public class AnnounceItem : MonoBehaviour 
{
	
	public UILabel TitleLabel;
	
	public UISprite StageSprite;

	private AnnounceData mAnnounceData;
	
	public EventWithOneArg<int> ButtonEvent;
	
	public void InitItem(AnnounceData tData)
	{
		mAnnounceData = tData;
		
		TitleLabel.text = tData.Title;

      	// Status 3 hides the sprite. Statuses other than 1, 2 or 3 keep it visible with the sprite
      	// name it already had.
      	StageSprite.gameObject.SetActive(tData.Status != 3);
		
		if (tData.Status == 1)
		{
			StageSprite.spriteName = "img_new"; 	
		}
		else if (tData.Status == 2)
		{
			StageSprite.spriteName = "img_hot"; 
		}
	}
	
	public void OnItemButton()
	{
		if (ButtonEvent != null)
		{
			ButtonEvent(mAnnounceData.AnnounceId);
		}
	}
}
