/*
 * One skill tile. InitItem finds the level and skill id for slot 1 to 4 from the hero card, sets
 * the icon, and shows either a lock or the level label and tip marker. A click passes the slot
 * number to EventSkillItem and plays a press effect on the icon. At most one effect instance is
 * kept, and it is removed when the tile is disabled.
 */
using UnityEngine;

public class SkillItem : MonoBehaviour
{
    public UILabel LvLabel;
    //技能图标
    public UITexture Icon;
    public UISprite TipSprite;
    public GameObject LockObject;
    private int mSkillPos;
    public EventWithOneArg<int> EventSkillItem;

    private GameObject mPushIconEffPref;
    private GameObject mPushIconEffInstance;

    private void Awake()
    {
        mPushIconEffPref = (GameObject)Resources.Load("UIs/Effect/UIeff/PushIcon_eff");
    }

    public void InitItem(HeroCardUnitData unitCard,int pos)
    {
        int level = 0;
        int SkillId = 0;
        HeroMetadata heroData = HeroDataStore.getDataByHeroID(unitCard.heroBaseData.heroId);
        // A slot outside 1..4 leaves level and SkillId at 0, which shows the tile as locked.
        switch (pos)
        {
            case 1:
                level = unitCard.skillLevelData.skill1Level;
                SkillId = HeroDataStore.getUniqueSkillIdOfAvatarIndex(heroData,unitCard.heroBaseData.avatarIndex);
                break;
            case 2:
                level = unitCard.skillLevelData.skill2Level;
                SkillId = HeroDataStore.getSecondSkillIdOfAvatarIndex(heroData, unitCard.heroBaseData.avatarIndex);
                break;
            case 3:
                level = unitCard.skillLevelData.skill3Level;
                SkillId = HeroDataStore.getThirdSkillIdOfAvatarIndex(heroData, unitCard.heroBaseData.avatarIndex);
                break;
            case 4:
                level = unitCard.skillLevelData.skill4Level;
                SkillId = HeroDataStore.getForthSkillIdOfAvatarIndex(heroData, unitCard.heroBaseData.avatarIndex);
                break;
        }
        SkillPrototypeMetadata SkillData = SkillPrototypeDataStore.getDataByID(SkillId);
        mSkillPos = pos;
        // If no prototype is found, the icon keeps whatever texture it had before.
        if (SkillData != null)
            Icon.mainTexture = ResourceLoader.loadSkillIcon(SkillData.skillIcon); 
        // Level 0 or less is shown as not unlocked: the lock appears and the tip and level label
        // are hidden.
        if (level <= 0)
        {
            LockObject.SetActive(true);
            TipSprite.gameObject.SetActive(false);
            LvLabel.gameObject.SetActive(false);
        }
        else
        {
            LockObject.SetActive(false);
            TipSprite.gameObject.SetActive(unitCard.IsShowSkillTips(pos));
            LvLabel.gameObject.SetActive(true);
            LvLabel.text = Tools.ToLevelString(level);
        }
    }

    public void OnDisable()
    {
        if (mPushIconEffInstance != null)
            GameObject.Destroy(mPushIconEffInstance);
    }


    public void OnSkillItemButton()
    {
        // Nothing happens, not even the effect, until a listener such as
        // SkillGroup.OnSkillItemEvent is assigned.
        if (this.EventSkillItem != null)
        {
            EventSkillItem(mSkillPos);
            // The previous effect is destroyed first so repeated clicks never pile up instances.
            if (mPushIconEffInstance != null)
                GameObject.Destroy(mPushIconEffInstance);
            mPushIconEffInstance = NGUITools.AddChild(Icon.gameObject,mPushIconEffPref);
        }
    }
}
