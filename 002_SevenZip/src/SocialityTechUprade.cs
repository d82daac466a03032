/*
 * Shows a popup for upgrading a learned technology. OnShow takes the current tech id, shows its
 * effect and, below techMaxLevel, the effect of techId + 1, lists the guild-item costs as reused
 * icons, and colours the level, fund and exp requirements green or red. The upgrade button is
 * enabled only when every cost and requirement is met and is shown only to admins. OnClickUpgrade
 * sends the research request with the prototype id rather than the tech id, then closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocialityTechUprade : MonoBehaviour
{
    public TweenScale mTweenScale;
    public UILabel Name;
    public UILabel Effect;
    public UILabel NextEffect;
    public UIGrid mGrid;
    public GameObject mItemPrefab;
    public UILabel needGuildLevel;
    public UILabel needGuildGold;
    public UILabel needGuildExp;
    public UIButton UpgradeBtn;

    /// <summary>
    /// Prototype id of the shown technology, kept for the research request in OnClickUpgrade.
    /// </summary>
    private int mPrototyId;
    
    private List<CountItemIcon> mInstance = new List<CountItemIcon>();
    public void OnShow(int techId, bool isAdmin)
    {
        // The tween is cleared and started here and again after the panel is activated further
        // down.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();

        SocialityTechnologyMetadata tech = SocialityTechnologyDataStore.getDataById(techId);
        SocialityTechPrototypeMetadata data = SocialityTechPrototypeDataStore.getDataById(tech.techPrototype);
        mPrototyId = tech.techPrototype;
        Name.text = Localization.Get(data.techlNameID.ToString());
        if (tech.techLevel < data.techMaxLevel)
        {
            Effect.text = Localization.Get(tech.techDescriptionId.ToString());
            // Reads the next level's record at techId + 1, so the code expects level records with
            // consecutive ids; at max level no such lookup is made.
            NextEffect.text = Localization.Get(SocialityTechnologyDataStore.getDataById(techId + 1).techDescriptionId.ToString());
        }
        else
        {
            Effect.text = Localization.Get(tech.techDescriptionId.ToString());
            NextEffect.text = "Max";
        }

        bool allSatisity = true;
        string[] needSociatyAssts = tech.guildItemCost;
        for (int i = 0; i < needSociatyAssts.Length; ++i)
        {
            ResourceData id = ResourceData.FromString(needSociatyAssts[i]);
            // Icons are reused across openings, as in SocialityTechLearn; leftovers from a longer
            // cost list are hidden after the loop.
            if (i < mInstance.Count)
            {                
                mInstance[i].gameObject.SetActive(true);
                mInstance[i].InitGuildAssetItem(id.Value1, id.Value2, true);
            }
            else
            {
                var item = NGUITools.AddChild(mGrid.gameObject, mItemPrefab);
                CountItemIcon itemIcon = item.GetComponent<CountItemIcon>();
                itemIcon.InitGuildAssetItem(id.Value1, id.Value2, true);
                mInstance.Add(itemIcon);
            }

            allSatisity &= SocialityAssetsData.GetAssetCount(id.Value1) >= id.Value2;
        }
        for (int i = needSociatyAssts.Length; i < mInstance.Count; ++i)
        {
            mInstance[i].gameObject.SetActive(false);
        }
        // All three numeric checks must pass, e.g. gold 500 against a fund cost of 800 turns the
        // fund label red and disables the button.
        allSatisity &= SocialityInfoData.getCurrent().gold >= tech.guildFundCost;
        allSatisity &= SocialityInfoData.getCurrent().exp >= tech.guildEXPCost;
        allSatisity &= SocialityInfoData.getCurrent().level >= tech.guildLevel;
        needGuildLevel.text = SocialityInfoData.getCurrent().level >= tech.guildLevel
            ? Tools.ChangeColor(tech.guildLevel.ToString(), TextColor.Green) : Tools.ChangeColor(tech.guildLevel.ToString(), TextColor.Red);
        needGuildGold.text = SocialityInfoData.getCurrent().gold >= tech.guildFundCost
            ? Tools.ChangeColor(tech.guildFundCost.ToString(), TextColor.Green) : Tools.ChangeColor(tech.guildFundCost.ToString(), TextColor.Red);
        needGuildExp.text = SocialityInfoData.getCurrent().exp >= tech.guildEXPCost
            ? Tools.ChangeColor(tech.guildEXPCost.ToString(), TextColor.Green) : Tools.ChangeColor(tech.guildEXPCost.ToString(), TextColor.Red);

        UpgradeBtn.isEnabled = allSatisity;

        // Enabled state and visibility are separate: a non-admin never sees the button even when
        // every requirement is met.
        UpgradeBtn.gameObject.SetActive(isAdmin);

        gameObject.SetActive(true);
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    public void OnClickUpgrade()
    {
        SocialityUpdateTechData.ResearchSkill(mPrototyId);
        OnCloseBtn();
    }

    public void OnHide()
    {
        gameObject.SetActive(false);
    }

    public void OnCloseBtn()
    {
        mTweenScale.onFinished.Add(new EventDelegate(OnHide));
        mTweenScale.PlayReverse();
    }
}
