/*
 * Shows one garrison's owner, defence heroes and attack records in a pop-up.
 * ScoreBattleGarrisonConfig merges the player summary, the hero cards from the server reply, and
 * three AttackResult records. ScoreBattleGarrisonDetail draws them and passes a fight tap to its
 * owner through fightEvent. closeDetail plays the scale tween backwards and destroys the pop-up
 * when the tween ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttackResult{
	public int stars;
	/// <summary>
	/// Counts the leading stars that are drawn dimmed, because they gave no new gain.
	/// </summary>
	public int fakeStar;
	public string playerName = string.Empty;
}

public class ScoreBattleGarrisonConfig {

	public bool canAttack;

	public long playerID;
	public string playerName;
	public string playerIcon;
	public int playerLevel;
	public int battlePoint;
	public List<DefenceHero> defenceHeroes;

	public AttackResult firstAttack;
	public AttackResult secondAttack;
	public AttackResult enemyBest;


	public static ScoreBattleGarrisonConfig configScoreBattleGarrison(GuildMemberGlance pPlayer, ScoreBattleGarrisonData pData, AttackResult pFirst, AttackResult pSecond, AttackResult pEnemy, bool pCanAttack){

		ScoreBattleGarrisonConfig tConfig = new ScoreBattleGarrisonConfig();
		tConfig.canAttack = pCanAttack;

		tConfig.playerID = pPlayer.playerID;
		tConfig.playerName = pPlayer.playerName;
		tConfig.playerIcon = pPlayer.playerAvatar;
		tConfig.playerLevel = pPlayer.playerLevel;
		tConfig.battlePoint = pPlayer.battlePoint;
		tConfig.defenceHeroes = new List<DefenceHero>();

		// The defence heroes come from the card list in the server reply, not from the player
		// summary. One DefenceHero is made for each card, in the same order.
		foreach(HeroCardUnitData heroData in pData.enemyCardList){
			DefenceHero defence = new DefenceHero();
			defence.heroID = heroData.heroBaseData.heroId;
			defence.heroAvatarIndex = heroData.heroBaseData.avatarIndex;
			defence.heroLevel = heroData.heroBaseData.heroLevel;
			defence.heroQuality = heroData.heroBaseData.quality;
			defence.heroStar = heroData.heroBaseData.star;
			tConfig.defenceHeroes.Add(defence);
		}
		tConfig.firstAttack = pFirst;
		tConfig.secondAttack = pSecond;
		tConfig.enemyBest = pEnemy;
		return tConfig;
	}
}

public class ScoreBattleGarrisonDetail : MonoNotifier {

	private ScoreBattleGarrisonConfig config;

	public UITexture texIcon;
	public UILabel labelPlayerName;
	public UILabel labelPlayerLevel;
	public UILabel labelBattlePoint;
	public HeroIconItem[] defenceHeroIcons;

	public UILabel labelFirstName;
	public StarSignView firstStar;
	public UILabel labelSecondName;
	public StarSignView secondStar;
	public UILabel labelEnemyName;
	public StarSignView enemyStar;

	public UIButton fightButton;

	public TweenScale mTweenScale;

	public event EventWithNoArgs fightEvent;

	public void initScoreBattleGarrisonDetail(ScoreBattleGarrisonConfig pConfig){

		config = pConfig;

		texIcon.mainTexture = ResourceLoader.loadHeroIcon(config.playerIcon);
		labelPlayerName.text = config.playerName;
		labelPlayerLevel.text = "Lv."+config.playerLevel;
		labelBattlePoint.text = Localization.Get("Arean_Combat")+config.battlePoint;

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

		labelFirstName.text = config.firstAttack.playerName;
		firstStar.setStarNumber(config.firstAttack.stars);
		// The first fakeStar icons are set to alpha 0.6. This relies on fakeStar being no larger
		// than the number of star icons the view has.
		for(int i = 0; i < config.firstAttack.fakeStar; ++i){
			firstStar.stars[i].alpha = 0.6f;
		}

		labelSecondName.text = config.secondAttack.playerName;
		secondStar.setStarNumber(config.secondAttack.stars);
		for(int i = 0; i < config.secondAttack.fakeStar; ++i){
			secondStar.stars[i].alpha = 0.6f;
		}

		labelEnemyName.text = config.enemyBest.playerName;
		// The enemy's best attack has no dimmed stars, because its fakeStar is never set.
		enemyStar.setStarNumber(config.enemyBest.stars);

		fightButton.gameObject.SetActive(config.canAttack);
	}
	
	public void closeDetail(){
		// The destroy is added to the tween's finish callbacks, so the pop-up disappears only
		// after the reverse scale animation has played.
		mTweenScale.onFinished.Add(new EventDelegate(close));
		mTweenScale.PlayReverse();
	}
	
	private void close(){
		Destroy(gameObject);
	}

	public void fight(){
		if(fightEvent != null){
			fightEvent();
		}
	}
}
