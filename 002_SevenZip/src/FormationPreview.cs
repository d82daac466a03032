/*
 * Shows the chosen heroes as models placed in an ordered row of slot transforms, drawn into a
 * screen rectangle through a UIViewport. addOne moves later models back one slot before inserting,
 * and removeOne moves later models forward; iTween animates each move. heroes lists the Hero
 * components in insertion order, not slot order.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormationPreview : MonoBehaviour
{
	[SerializeField]
	private Transform[] formationTrans;
	public List<Hero> heroes = new List<Hero>();
	
	public void initFormationPreview(Transform pTopLeft, Transform pBottomRight){
		UIViewport tempAit = GetComponentInChildren<UIViewport>();
		tempAit.sourceCamera = Singleton<UIWindowManager>.Instance.UIParent.camera;
		tempAit.topLeft = pTopLeft;
		tempAit.bottomRight = pBottomRight;
	}
	
	//增加一个英雄
	public void addOne(int pIndex, int pHeroID, int pAvatarIndex)
	{
		int heroModelID = HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(pHeroID), pAvatarIndex);

		Transform tran = null;
		if (GameCore.singleTon().gameMode == GameMode.SkillTest) {
			tran = ResourceLoader.loadHeroModelForBattle(heroModelID, false).transform;
		} else {
			tran = ResourceLoader.loadHeroModelForShow(heroModelID, false).transform;
		}
		
		//如果要插入的位置有英雄
		if(hasHeroOnPosition(pIndex)){
			//将那一个字的剩余的位置排到下个
			for(int i = formationTrans.Length-2; i >= pIndex; i--){
				if(hasHeroOnPosition(i)){
					Transform heroTran = getHeroOnPosition(i);
					heroTran.parent = formationTrans[i+1];
					heroTran.localScale = Vector3.one;
					
					iTween.Stop(heroTran.gameObject);
					iTween.MoveTo(heroTran.gameObject, formationTrans[i+1].position, 1);
					iTween.RotateTo(heroTran.gameObject, formationTrans[i+1].rotation.eulerAngles, 1);
				}
			}
		}
		
		tran.parent = formationTrans[pIndex];
		tran.localScale = Vector3.one;
		tran.localPosition = Vector3.zero;
		tran.localRotation = Quaternion.identity;
		
		Hero h = tran.GetComponent<Hero>();
		h.initHero(HeroGroup.None, heroModelID, 0);
		//1.从阵型页面过来的才有卡牌数据
		//2.读表的时候读了就不加载卡牌文件了
		HeroCardUnitData t_HeroCard = HeroCardData.getHeroCardUnitData(pHeroID);
		if (t_HeroCard != null) {
			// When card data exists it sets the hero's properties, which the panel's combat sum
			// reads.
			h.configHero(HeroPropertyConfig.configFromHeroCard(t_HeroCard), true);
		}
		heroes.Add(h);
	}
	
	//移除一个英雄
	public void removeOne(int pIndex)
	{
		if(!hasHeroOnPosition(pIndex))
			return;

		Transform tran = getHeroOnPosition(pIndex);
		heroes.Remove(tran.GetComponent<Hero>());
		Destroy(getHeroOnPosition(pIndex).gameObject);
			
		// Moves each following filled slot forward and stops at the first empty one. For example,
		// removing slot 1 of 4 filled slots moves slots 2 and 3 to slots 1 and 2.
		for(int i = pIndex + 1; i < formationTrans.Length; i ++) {
			if(!hasHeroOnPosition(i)) {
				break;
			}

			Transform heroTran = getHeroOnPosition(i);
			heroTran.parent = formationTrans[i-1];
			heroTran.localScale = Vector3.one;
			
			iTween.Stop(heroTran.gameObject);
			iTween.MoveTo(heroTran.gameObject, formationTrans[i-1].position, 1);
			iTween.RotateTo(heroTran.gameObject, formationTrans[i-1].rotation.eulerAngles, 1);
		}
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.Click);
	}
	
	private Transform getHeroOnPosition(int pIndex)
	{
		return formationTrans[pIndex].GetComponentInChildren<Hero>().transform;
	}
	
	private bool hasHeroOnPosition(int pIndex)
	{
		// A slot counts as filled when any child carries a Hero component.
		if(formationTrans[pIndex].GetComponentInChildren<Hero>() != null)
		{
			return true;
		}
		return false;
	}
}
