/*
 * Fills one handbook cell from a hero's metadata and reports clicks by hero ID. InitItem takes the
 * icon and name from avatar index 0 and the rarity frame from the hero's rarity. It then shows one
 * of three states: owned, present in the handbook data, or neither, which shows a fragment
 * progress bar. OnClickItem reads the stored metadata, so InitItem must run first.
 */
using UnityEngine;

public class HandBookItem : MonoBehaviour
{
    public UITexture IconTexture;
    public UILabel NameLabel;
    public UILabel DebrisLabe;
    public UISlider DebrisSlider;

    public UISprite RaritySprite;
    public UILabel StateLabel;

    public UISprite TipsSprite;


    private HeroMetadata mHeroMetaData;

    public EventWithOneArg<int> OnClickEvent;

    public void InitItem(HeroMetadata heroMetadata)
    {
        mHeroMetaData = heroMetadata;
        IconTexture.mainTexture = ResourceLoader.loadHeroIcon(HeroDataStore.getIconOfAvatarIndex(mHeroMetaData, 0));
        NameLabel.text = HeroDataStore.getNameOfAvatarIndex(mHeroMetaData, 0);

        RaritySprite.spriteName = NounMapper.GetRaritySpriteName(heroMetadata.heroRarity);

        //set state
        if (HeroCardData.BContainsHero(heroMetadata.heroID))
        {
            // The owned check runs first, so an owned hero always shows the owned text and never
            // shows the tips marker.
            DebrisSlider.gameObject.SetActive(false);
            StateLabel.gameObject.SetActive(true);
            StateLabel.text = Localization.Get("HandBookOwn");
            TipsSprite.gameObject.SetActive(false);
        }
        else if (ViewHandBookData.BContainHero(heroMetadata.heroID))
        {
            DebrisSlider.gameObject.SetActive(false);
            StateLabel.gameObject.SetActive(true);
            StateLabel.text = Localization.Get("HandBookResolve");
            // The tips marker shows only when BShowTips on this hero's handbook entry returns a
            // non-empty list.
            TipsSprite.gameObject.SetActive(ViewHandBookData.GetHandBookData(heroMetadata.heroID).BShowTips().Count > 0);
        }
        else
        {
            DebrisSlider.gameObject.SetActive(true);
            StateLabel.gameObject.SetActive(false);

            // The cost comes from the call-hero metadata with ID 0, so every unowned cell compares
            // against the same cost. For example, 30 held against a cost of 60 gives "30/60" and a
            // slider at 0.5.
            int debris = CallHeroDataStore.getCallHeroMetadata(0).debrisCost;
            int curDebris = BagData.GetItemCount(heroMetadata.heroDebrisID);
            DebrisLabe.text = curDebris.ToString() + "/" + debris.ToString();
            DebrisSlider.value = (float)curDebris / (float)debris;

            TipsSprite.gameObject.SetActive(ViewHandBookData.BSatifyFirstCall(heroMetadata.heroID));
        }
    }

    public void OnClickItem()
    {
        if (OnClickEvent != null)
        {
            OnClickEvent(mHeroMetaData.heroID);
        }
    }

}
