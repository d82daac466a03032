/*
 * Holds one guild member's avatar, name, level and defence heroes for a single row of a member
 * list, and draws that row. MemberMatchConfig is built from a GuildMember and passed to
 * MemberMatchCell.initMemberMatchCell. A tap calls chooseMember, which reports the cell's list
 * index to whoever subscribed to chooseEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class MemberMatchConfig {

	public string memberIcon;
	public string memberName;
	public int memberLevel;
	public List<DefenceHero> defenceHeroes;

	public static MemberMatchConfig configMemberMatchWithData(GuildMember pMember){
		MemberMatchConfig tConfig = new MemberMatchConfig();
		tConfig.memberIcon = pMember.playerAvatar;
		tConfig.memberName = pMember.playerName;
		tConfig.memberLevel = pMember.playerLevel;
		// The hero list is copied, so changes to the member's own list do not reach this config.
		tConfig.defenceHeroes = new List<DefenceHero>(pMember.defenceHeroes);
		return tConfig;
	}
}

public class MemberMatchCell : ListCell {

	private MemberMatchConfig config;
	
	public UITexture texIcon;
	public UILabel labelName;
	public UILabel labelLevel;
	public HeroIconItem[] defenceHeroIcons;

	public event EventWithOneArg<int> chooseEvent;
	
	public void initMemberMatchCell(MemberMatchConfig pConfig){
		config = pConfig;

		texIcon.mainTexture = ResourceLoader.loadHeroIcon(config.memberIcon);
		labelName.text = config.memberName;
		labelLevel.text = "Lv."+config.memberLevel;

		// Each icon slot shows the hero at the same position; extra slots are hidden. With 5 slots
		// and 3 heroes, slots 0 to 2 show and 3 and 4 are hidden.
		for(int i = 0; i < defenceHeroIcons.Length; ++i){
			if(i < config.defenceHeroes.Count){
				DefenceHero tDefenceHero = config.defenceHeroes[i];
				HeroMetadata tHeroMeta = HeroDataStore.getDataByHeroID(tDefenceHero.heroID);
				defenceHeroIcons[i].gameObject.SetActive(true);
				defenceHeroIcons[i].configHeroIconItem(HeroDataStore.getIconOfAvatarIndex(tHeroMeta, tDefenceHero.heroAvatarIndex), 
				                                       tDefenceHero.heroStar, tDefenceHero.heroQuality, tDefenceHero.heroLevel);
			}else{
				defenceHeroIcons[i].gameObject.SetActive(false);
			}
		}
	}

	public void chooseMember(){
		if(chooseEvent != null){
			// Sends the cell's list index rather than a player ID, so the listener must map it
			// back to its own member list.
			chooseEvent(index);
		}
	}
}
