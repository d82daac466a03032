/*
 * Confirmation window for breaking down a hero. OnOpen reads the hero id from its arguments and
 * fills name, level, icon, frame, border and stars from the hero card. It lists the rewards from
 * the resolve table row keyed by colour and star. OK either asks again through a yes/no dialog or
 * closes and sends the resolve request at once, and every exit closes through the reverse scale
 * tween.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResolveHeroPanel : UIWindow
{
    public TweenScale mTweenScale;
    private int mHeroId = 0;
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UITexture HeroIconSprite;
    public UISprite FrameSprite;
    public UISprite BorderSprite;
    public StarSignView mStarSignView;
    public UIGrid mGrid;

    public List<ItemIconNormal> ItemIcons;
    public List<UILabel> CountLabels;

    private HeroMetadata mHeroMetadata;
    private HeroCardUnitData mUnitCardData;

    protected override void OnOpen(params object[] args)
    {
        mHeroId = (int)args[0];
        // Clearing onFinished first drops a CloseWindow delegate left by an earlier OnCloseButton,
        // so the opening tween does not close the window again.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
        mUnitCardData = HeroCardData.getHeroCardUnitData(mHeroId);
        mHeroMetadata = HeroDataStore.getDataByHeroID(mHeroId);
        NameLabel.text = HeroDataStore.getNameOfAvatarIndex(mHeroMetadata, mUnitCardData.heroBaseData.avatarIndex);
        LevelLabel.text = Tools.ToLevelString(mUnitCardData.heroBaseData.heroLevel);
        HeroIconSprite.mainTexture = ResourceLoader.loadHeroIcon(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, mUnitCardData.heroBaseData.avatarIndex));
        int iColor;
        int border;
        Tools.getColorAndBorder(mUnitCardData.heroBaseData.quality,out iColor,out border);
        FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(iColor);
        BorderSprite.spriteName = NounMapper.GetIconBorderSprite(border);
        mStarSignView.setStarNumber(mUnitCardData.heroBaseData.star);
        // The colour from getColorAndBorder and the hero's star together pick the reward row.
        HeroResolveMetadata metaData = HeroResolveDataStore.getMetadata(iColor, mUnitCardData.heroBaseData.star);
        for (int i = 1; i < ItemIcons.Count; i++)
        {
            ItemIcons[0].InitItemIcon(metaData.allPowerDebris,false);       //万能碎片
            CountLabels[0].text = "x " + metaData.allPowerDebrisMin.ToString()+"~" + metaData.allPowerDebrisMax.ToString();
            // Icon i shows reward i - 1, so it is active only while i - 1 is inside both itemIDs
            // and itemNumber. For example, two rewards and four icons show icons 1 and 2 and hide
            // icon 3. Icon 0 holds the all-purpose shard range, shown as "x min~max".
            if (i < metaData.itemIDs.Length +1 && i < metaData.itemNumber.Length +1)
            {
                ItemIcons[i].gameObject.SetActive(true);
                ItemIcons[i].InitItemIcon(metaData.itemIDs[i - 1],false);
                CountLabels[i].text = "x " + metaData.itemNumber[i - 1];
            }
            else
            {
                ItemIcons[i].gameObject.SetActive(false);
            }
        } 
        mGrid.Reposition();
    }

    public void OnCancelButton()
    {
        OnCloseButton();
    }

    public void OnOKButton()
    {
        // Heroes with rarity above 0 or quality above 1 need a second confirmation; the rest are
        // resolved straight away.
        if (mHeroMetadata.heroRarity > 0 || mUnitCardData.heroBaseData.quality > 1)
        {
            DlgYesNoUIData param = new DlgYesNoUIData(OnResultRepose, string.Empty, Localization.Get("AskResolveHero"),
                                                      DlgYesNoType.YesNo, string.Empty, string.Empty);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new object[] {param});
        }
        else
        {
            OnCloseButton();
            ResolveHeroData.requestResolveHeroData(mHeroId);
        }
    }

    public void OnResultRepose(int result)
    {
        // 1 is the yes answer of the dialog opened in OnOKButton.
        if (result == 1)
        {
            OnCloseButton();
            ResolveHeroData.requestResolveHeroData(mHeroId);
        }
    }

    public void OnCloseButton()
    {
        // CloseWindow runs only once the scale-down tween finishes.
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }
}
