/*
 * Shows a reward card for an altar result. It starts the fade-in, then sets the frame by colour
 * and the hero icon. It writes one green line per item resource earned. CloseCard plays the fade
 * backwards.
 */
using UnityEngine;

public class AltarHeroCard : MonoBehaviour {

	public UISprite CardIconFrame;
	public UITexture CardIcon;
	public UILabel Label;

	public TweenAlpha mTweenAlpha;

	public void ShowCard(AltarResourceData altarData)
	{
		mTweenAlpha.PlayForward ();

		HeroMetadata data = HeroDataStore.getDataByHeroID (altarData.heroId);
		// The fade has already started before this check, so a missing hero still makes the card
		// fade in, with stale contents.
		if(data == null)
		{
			Debug.LogError(altarData.heroId + " HeroMetadata is NULL!");
			return;
		}
		CardIconFrame.spriteName = NounMapper.GetIconFrameSpriteName(altarData.color);
		
		CardIcon.mainTexture = ResourceLoader.loadHeroIcon (HeroDataStore.getIconOfAvatarIndex(data, 0));
		// Clearing first keeps lines from earlier calls from piling up, since the loop appends.
		Label.text = string.Empty;
		foreach(ResourceData resource in altarData.earnResoursList)
		{
			if(resource.Type == ResourceType.Item)
			{
				Label.text += Tools.ChangeColor(Localization.Get(ItemDataStore.getItemData(resource.Value1).itemNameID.ToString()) + " x" + resource.Value2 + "\n", TextColor.Green);
			}
		}
	}

	public void CloseCard()
	{
		mTweenAlpha.PlayReverse ();
	}
}
