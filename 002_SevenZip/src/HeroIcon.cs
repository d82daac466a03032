/*
 * Fills a hero portrait with its quality frame, border, stars and avatar, then builds a
 * before-and-after attribute list and the level caps for both states. Two HeroProperty components
 * hold the stats: the current ones come from the live hero card, and the earlier ones from the
 * BeforeUpdateData of the quality or star update type. The display type passed to Init picks which
 * attributes are listed. Each line shows the earlier value followed by the difference in green.
 */
using UnityEngine;

public class HeroIcon : MonoBehaviour
{

	public UITexture			Icon;
	public UISprite				Border;
	public UISprite				Frame;

	public StarSignView         starView;
	public UILabel				AttributeList;
	/// <summary>
	/// Set by Init and read by its switch; only HeroIconQuality and HeroIconStar produce an
	/// attribute list.
	/// </summary>
	public HeroIconType			Type;

	/// <summary>
	/// Stats of the hero as it is now, built from its card config.
	/// </summary>
	private HeroProperty mCurrentProperty;
	/// <summary>
	/// Stats to compare against, filled from the quality or star update's BeforeUpdateData
	/// depending on the type.
	/// </summary>
	private HeroProperty mBeforeProperty;
	public UILabel				BeforeLimitLevel;
	public UILabel				NowLimitLevel;

	public void Init (int heroId, HeroIconType type)
	{
		HeroCardUnitData pData = HeroCardData.getHeroCardUnitData (heroId);
		HeroMetadata metaData = HeroDataStore.getDataByHeroID (heroId);
		Type = type;

		int _quality = pData.heroBaseData.quality;
		int _star = pData.heroBaseData.star;
		int _border=0,_color=0;
		// Quality maps to a frame color and a border index; a border of 0 means no border sprite,
		// which is handled just below.
		Tools.getColorAndBorder (_quality,out _color,out _border);
		Frame.spriteName = NounMapper.GetIconFrameSpriteName (_color);
		Icon.mainTexture = ResourceLoader.loadHeroIcon (HeroDataStore.getIconOfAvatarIndex (metaData, pData.heroBaseData.avatarIndex));
		if (0 == _border)
            Border.gameObject.SetActive(false);
        else
        {
            Border.gameObject.SetActive(true);
            Border.spriteName = NounMapper.GetIconBorderSprite(_border);
        }
		starView.setStarNumber (_star);

		// Both property components are created together on the first call only, so later Init
		// calls on the same icon reuse them instead of stacking new components.
		if (mCurrentProperty == null) {
			mCurrentProperty = gameObject.AddComponent<HeroProperty>();
			mBeforeProperty = gameObject.AddComponent<HeroProperty>();
		}
		
		HeroPropertyConfig config = HeroPropertyConfig.configFromHeroCard (pData);
		mCurrentProperty.initProperty (config);

        if (type == HeroIconType.HeroIconQuality)
        {
            mBeforeProperty.initProperty(UpdateHeroQualityData.BeforeUpdateData);
        }
        else if (type == HeroIconType.HeroIconStar)
        {
            mBeforeProperty.initProperty(UpdateHeroStarData.BeforeUpdateData);
        }

		switch (Type) {
		case HeroIconType.HeroIconQuality:
			string tempStrQuality = string.Empty;

				// Each line reads name, earlier value, then the gain as a green one-decimal
				// number. For example, MaxHp at 1200 before and 1350.5 now gives "1200 + "
				// followed by 150.5 in green.
				tempStrQuality += NounMapper.GetAttributeName (HeroAttributeType.MaxHp) + ": " 
					+ mBeforeProperty.getProperty (HeroAttributeType.MaxHp).ToString () + " + "
					+ (Tools.ChangeColor ((mCurrentProperty.getProperty (HeroAttributeType.MaxHp) - mBeforeProperty.getProperty (HeroAttributeType.MaxHp)).ToString ("f1"), TextColor.Green)) + "\n";
				
				tempStrQuality += NounMapper.GetAttributeName (HeroAttributeType.PhysicalAttack) + ": " 
					+ mBeforeProperty.getProperty (HeroAttributeType.PhysicalAttack).ToString () + " + "
					+ (Tools.ChangeColor ((mCurrentProperty.getProperty (HeroAttributeType.PhysicalAttack) - mBeforeProperty.getProperty (HeroAttributeType.PhysicalAttack)).ToString ("f1"), TextColor.Green)) + "\n";
				
				tempStrQuality += NounMapper.GetAttributeName (HeroAttributeType.MagicalAttack) + ": " 
					+ mBeforeProperty.getProperty (HeroAttributeType.MagicalAttack).ToString () + " + "
					+ (Tools.ChangeColor ((mCurrentProperty.getProperty (HeroAttributeType.MagicalAttack) - mBeforeProperty.getProperty (HeroAttributeType.MagicalAttack)).ToString ("f1"), TextColor.Green)) + "\n";

				tempStrQuality += NounMapper.GetAttributeName (HeroAttributeType.PhysicalArmor) + ": "
					+ mBeforeProperty.getProperty (HeroAttributeType.PhysicalArmor).ToString () + " + "
					+ (Tools.ChangeColor ((mCurrentProperty.getProperty (HeroAttributeType.PhysicalArmor) - mBeforeProperty.getProperty (HeroAttributeType.PhysicalArmor)).ToString ("f1"), TextColor.Green)) + "\n";
				
			// TrimEnd drops the final newline so the label has no empty last row.
			AttributeList.text = tempStrQuality.TrimEnd ();
			break;
		case HeroIconType.HeroIconStar:
			string tempStrStar = string.Empty;
				
			tempStrStar += NounMapper.GetAttributeName (HeroAttributeType.PowerGrow) + ": " 
            	+ mBeforeProperty.getProperty (HeroAttributeType.PowerGrow).ToString () + " + "
				+ (Tools.ChangeColor ((mCurrentProperty.getProperty (HeroAttributeType.PowerGrow) - mBeforeProperty.getProperty (HeroAttributeType.PowerGrow)).ToString ("f1"), TextColor.Green)) + "\n";
			
			tempStrStar += NounMapper.GetAttributeName (HeroAttributeType.AgilityGrow) + ": " 
				+ mBeforeProperty.getProperty (HeroAttributeType.AgilityGrow).ToString () + " + "
				+ (Tools.ChangeColor ((mCurrentProperty.getProperty (HeroAttributeType.AgilityGrow) - mBeforeProperty.getProperty (HeroAttributeType.AgilityGrow)).ToString ("f1"), TextColor.Green)) + "\n";
			
			tempStrStar += NounMapper.GetAttributeName (HeroAttributeType.IntelligenceGrow) + ": " 
				+ mBeforeProperty.getProperty (HeroAttributeType.IntelligenceGrow).ToString () + " + "
				+ (Tools.ChangeColor ((mCurrentProperty.getProperty (HeroAttributeType.IntelligenceGrow) - mBeforeProperty.getProperty (HeroAttributeType.IntelligenceGrow)).ToString ("f1"), TextColor.Green)) + "\n";
				
			AttributeList.text = tempStrStar.TrimEnd ();
			break;
		}

		// Caps are looked up from the quality and star held by each property, so a quality or star
		// change shows the old and new level cap side by side.
		int beforeLimitLevel = HeroLevelUpgradeDataStore.getLevelLimit (mBeforeProperty.heroQuality, mBeforeProperty.heroStar);
		BeforeLimitLevel.text = beforeLimitLevel.ToString ();
		int nowLimitLevel = HeroLevelUpgradeDataStore.getLevelLimit (mCurrentProperty.heroQuality, mCurrentProperty.heroStar);
		NowLimitLevel.text = nowLimitLevel.ToString ();
	}
}
