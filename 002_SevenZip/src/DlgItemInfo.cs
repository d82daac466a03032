/*
 * Fills one detail popup with either an item's or a hero's name, level, description and attribute
 * text, then scales it in. Closing plays the same tween in reverse and deactivates the GameObject
 * only when that tween finishes. OnOpen clears the tween's finish list before playing, so a close
 * handler left from the last close cannot fire at the end of the opening animation.
 */
using UnityEngine;
/// <summary>
/// Detail popup shared by items and heroes; args[0] must be an ItemInfoUIData, and any Type other
/// than 0 (item) or 1 (hero), as ItemIconNormal builds them, leaves the labels as the last open set
/// them.
/// </summary>
public class DlgItemInfo : UIWindow
{
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel ContentLabel;
    public UILabel AttributeLabel;
    public UISprite BGSprite;
    public TweenScale mTweenScale;

    private Vector2 mPanelSize = new Vector2();

    protected override void OnOpen(params object[] args)
    {
        ItemInfoUIData tData = (ItemInfoUIData)args[0];
        
        if (tData.Type == 0)
        {
            InitItemData(tData.ItemMetadata);
        }
        else if (tData.Type == 1)
        {
            InitHeroData(tData.HeroMetadata, tData.heroLevel);
        }

        // ClosePanel adds CloseEvent to this list. Without clearing it, the opening tween's finish
        // would hide the popup again.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    public void InitItemData(ItemMetadata tUIData)
    {
        NameLabel.text = Localization.Get(tUIData.itemNameID.ToString());
        
        LevelLabel.text = Tools.ToLevelString(tUIData.level);

        ContentLabel.text = Localization.Get(tUIData.itemDescriptionID.ToString());
        
        AttributeLabel.text = NounMapper.GetItemBasicAttribute(tUIData.itemID);
    }

    public void InitHeroData(HeroMetadata tUIData, int heroLevel)
    {
        // The name always comes from avatar index 0 of the hero record.
        NameLabel.text = Localization.Get(HeroDataStore.getNameOfAvatarIndex(tUIData, 0).ToString());

        LevelLabel.text = Tools.ToLevelString(heroLevel);

        ContentLabel.text = Localization.Get(tUIData.heroDescriptionID.ToString());

        // Heroes have no attribute line. Clearing it stops an item's attributes from an earlier
        // open staying visible.
        AttributeLabel.text = string.Empty;
    }

    #region 响应鼠标事件

    public void ClosePanel()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseEvent));
        mTweenScale.PlayReverse();
    }

    #endregion

    #region private 自定义方法
    private void CloseEvent()
    {
        // Hides by deactivating the GameObject directly rather than through CloseWindow.
        gameObject.SetActive(false);
    }

    #endregion
}
