/*
 * Fills a hero detail window from a hero id. OnOpen caches the hero's metadata and card data, and
 * RefreshPanel writes the name, level, quality frame, icon, stars and localized description into
 * the bound widgets. The attribute list comes from the HeroProperty component on the hero's model
 * instance. That component is first re-initialized from the card data, so equipment bonuses can be
 * split from base values. Each qualifying attribute becomes one colored text line in
 * AttributeLabel, and ResetDepth lets the window sit just above the hero info panel.
 */
using UnityEngine;
using System;

public class AttributeGroup : UIWindow
{
    public UILabel NameLable;
    public UILabel Content;
    public UISprite BorderSprite;
    public UISprite FrameSprite;
    public UITexture IconSprite;
    public UIPanel ScrollPanel;
    public UIScrollView mScrollView;
    public UILabel AttributeLabel;
    public UIWidget mWidget;
    public StarSignView mStars;
    public UILabel LvLable;

    private int m_heroId;
    private HeroMetadata mHeroMetadata;
    private HeroCardUnitData mHeroCardUnitData;

    /// <summary>
    /// args[0] must be a boxed int hero id, or the cast throws. Both lookups must finish before
    /// RefreshPanel, which reads them.
    /// </summary>
    protected override void OnOpen(params object[] args)
    {
        m_heroId = (int)args[0];
        mHeroMetadata = HeroDataStore.getDataByHeroID(m_heroId);
        mHeroCardUnitData = HeroCardData.getHeroCardUnitData(m_heroId);
        RefreshPanel();
    }

    private void RefreshPanel()
    {
        NameLable.text =HeroDataStore.getNameOfAvatarIndex(mHeroMetadata, mHeroCardUnitData.heroBaseData.avatarIndex);
		AttributeLabel.text= string.Empty;
        LvLable.text = Tools.ToLevelString(mHeroCardUnitData.heroBaseData.heroLevel);
        int BorderColor;
        int Border;
        Tools.getColorAndBorder(mHeroCardUnitData.heroBaseData.quality, out BorderColor, out Border);
        BorderSprite.spriteName = NounMapper.GetIconBorderSprite(Border);
        FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(BorderColor);
        IconSprite.mainTexture = ResourceLoader.loadHeroIcon(HeroDataStore.getIconOfAvatarIndex(mHeroMetadata, mHeroCardUnitData.heroBaseData.avatarIndex));

        // Puts the scroll panel one depth level above the window's own panel, so the scrolled
        // attribute text draws over the window's other widgets.
        ScrollPanel.depth = gameObject.GetComponent<UIPanel>().depth + 1;
        // The description is looked up in Localization by the hero's heroDescriptionID as a string
        // key and then colored brown.
        string _Text = Localization.Get(HeroDataStore.getDataByHeroID(m_heroId).heroDescriptionID.ToString());
        Content.text = Tools.ChangeColor(_Text, TextColor.Brown);

        // initProperty runs before any getProperty call, so the values read below reflect the
        // current card data, including equipment additions.
        GameObject HeroObj = Singleton<ModelInstanceMgr>.Instance.TryGetModel(m_heroId);
        HeroProperty _HeroProperty = HeroObj.GetComponent<HeroProperty>();
        _HeroProperty.initProperty(HeroPropertyConfig.configFromHeroCard(HeroCardData.getHeroCardUnitData(m_heroId)));
        string pAttributName = string.Empty;
        // Ids 1 to 27 are the hero's stats; CurHp (28) and the ids after it are battle values and
        // are left out. Only attributes with a positive value produce a line.
        for (int i = 1; i < (int)HeroAttributeType.CurHp; i++)
        {
            float pValue = _HeroProperty.getProperty((HeroAttributeType)i);
            float pAdd = _HeroProperty.getEquipmentAddtionOfProperty((HeroAttributeType)i);
            if (pValue > 0)
            {
                string aName = NounMapper.GetAttributeName((HeroAttributeType)i);
                string space = "          ";
                // The two armor pierce rows get a shorter gap, presumably because their names are
                // longer.
                if (i == (int)HeroAttributeType.PhysicalArmorPierce || i == (int)HeroAttributeType.MagicalArmorPierce)
                {
                    space = "   ";
                }
                // The three growth rows (ids before Power) are colored red, and the rest brown.
                if (i < (int)HeroAttributeType.Power)
                {
                    aName = Tools.ChangeColor(aName, TextColor.Red);
                }
                else
                {
                    aName = Tools.ChangeColor(aName, TextColor.Brown);
                }
                
                string sourceNum;
                string otherNum;
                
                // Splits the total into a base part and an equipment part. With pValue 120 and
                // pAdd 20, the line shows a white 100 followed by a green +20. With pAdd 0, only a
                // white 120 appears.
                float source = (pValue - pAdd);
                sourceNum = Tools.ChangeColor(source.ToString(), TextColor.White);
                otherNum = string.Empty;
                // Re-reads the same equipment addition as pAdd, so the green bonus is appended
                // only when it is positive.
                if (_HeroProperty.getEquipmentAddtionOfProperty((HeroAttributeType)i) > 0)
                {
                    otherNum = "+" + Tools.ChangeColor(pAdd.ToString(), TextColor.Green);
                }

                pAttributName += aName + ":" + space + sourceNum + otherNum + "\n"; ;
            }
        }
        mStars.setStarNumber(mHeroCardUnitData.heroBaseData.star);
        // TrimEnd strips the newline left by the last line. If no attribute was positive, the
        // label stays empty.
        AttributeLabel.text = pAttributName.TrimEnd();
        mScrollView.ResetPosition();
    }
   public void OnCloseButton()
   {
   }

   /// <summary>
   /// Caches the window's UIPanel on first use, then sets its depth one above the HeroInfoPanel
   /// window so it draws over that panel.
   /// </summary>
   public void ResetDepth()
   {
       if (myPanel == null)
       {
           myPanel = gameObject.GetComponent<UIPanel>();
       }
       myPanel.depth = Singleton<UIWindowManager>.Instance.GetWindowDepth(WindowID.HeroInfoPanel) + 1;
   }
}
