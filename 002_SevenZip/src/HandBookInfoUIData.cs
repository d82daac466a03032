/*
 * Holds the hero to show and the list the handbook panel steps through; the constructor keeps the
 * caller's list itself, not a copy.
 */
using System.Collections.Generic;

public class HandBookInfoUIData 
{
	public int CurrentShowHeroId;
	public List<HeroMetadata> HeroMetadataList;

	public HandBookInfoUIData(int tHeroId, List<HeroMetadata> tHeroList)
	{
		HeroMetadataList = new List<HeroMetadata>();
		CurrentShowHeroId = tHeroId;
		HeroMetadataList = tHeroList;
	}
}
