/*
 * Holds what an item info view needs: an int Type plus either item metadata, or hero metadata with
 * a hero level. Each constructor fills only its own pair.
 */
using UnityEngine;

public class ItemInfoUIData
{
	public int Type;

	public ItemMetadata ItemMetadata;
     /// <summary>
    /// 忠诚等级用于精灵估值
    /// </summary>
    public int heroLevel;

	public HeroMetadata HeroMetadata;


    //随机包
    public int mPkgId;

	public ItemInfoUIData(int pType, ItemMetadata pItemMetadata)
	{
		Type = pType;
		ItemMetadata = pItemMetadata;
	}
	public ItemInfoUIData(int pType, int pHeroLevel, HeroMetadata pHeroMetadata)
	{
		Type = pType;
		heroLevel = pHeroLevel;
		HeroMetadata = pHeroMetadata;
	}
}
