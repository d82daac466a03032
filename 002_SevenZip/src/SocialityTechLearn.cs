/*
 * Shows a popup for a technology that is not yet learned. OnShow fills the name, the required
 * sociality level coloured green when met and red otherwise, the effect text of technology id
 * pPropertyId + 1, and one icon per unlock cost. Learn is enabled only when every cost and the
 * level requirement are met, and shown only when isAdmin is true. OnClickLearn closes the popup,
 * opens the wait window and sends the learn request for the stored id.
 */
using System.Collections.Generic;
using UnityEngine;

public class SocialityTechLearn : MonoBehaviour
{
    public TweenScale mTweenScale;
    public UILabel Name;
    public UILabel Effect;
    public UILabel Level;
    public UIButton Learn;
    public UIGrid mGrid;
    public GameObject mItemPrefab;
    private int mPropertyId;
    private List<CountItemIcon> mInstance = new List<CountItemIcon>();

    public void OnShow(int pPropertyId, bool isAdmin)
    {
        mPropertyId = pPropertyId;
        SocialityTechPrototypeMetadata tech = SocialityTechPrototypeDataStore.getDataById(pPropertyId);
        Name.text = Localization.Get(tech.techlNameID.ToString());
        Level.text = SocialityInfoData.getCurrent().level >= tech.techUnLtGLevel
            ? Tools.ChangeColor(tech.techUnLtGLevel.ToString(), TextColor.Green) : Tools.ChangeColor(tech.techUnLtGLevel.ToString(), TextColor.Red);

        Learn.gameObject.SetActive(isAdmin);
        // The effect shown is the technology record at pPropertyId + 1, the same id
        // SocialityTechnology.GetTechIdByPropertyId falls back to for an unlearned prototype.
        SocialityTechnologyMetadata data = SocialityTechnologyDataStore.getDataById(pPropertyId + 1);
        Effect.text = Localization.Get(data.techDescriptionId.ToString());
        gameObject.SetActive(true);

        string[] needSociatyAssts = tech.techUnlockLimit;
        bool allSatisity = true;
        for (int i = 0; i < needSociatyAssts.Length; ++i)
        {
            ResourceData id = ResourceData.FromString(needSociatyAssts[i]);
            // Icons are reused across openings; surplus icons from an earlier, longer list are
            // hidden after this loop.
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

            // Value1 is the asset id and Value2 the required count; one shortfall makes
            // allSatisity false, and an empty cost list leaves the level as the only check.
            allSatisity &= SocialityAssetsData.GetAssetCount(id.Value1) >= id.Value2;
        }
        for (int i = needSociatyAssts.Length; i < mInstance.Count; ++i)
            mInstance[i].gameObject.SetActive(false);
        allSatisity &= SocialityInfoData.getCurrent().level >= tech.techUnLtGLevel;
        Learn.isEnabled = allSatisity;
        mGrid.Reposition();


        // Clearing removes an OnHide left by an earlier close, otherwise the popup would hide
        // itself as soon as this opening tween finished.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    public void OnHide()
    {
        gameObject.SetActive(false);
    }

    public void OnCloseBtn()
    {
        // OnHide is added without clearing; OnShow clears it before the next opening.
        mTweenScale.onFinished.Add(new EventDelegate(OnHide));
        mTweenScale.PlayReverse();
    }

    public void OnClickLearn()
    {
        OnCloseBtn();
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        SocialityLearnTechData.LearnSkill(mPropertyId);
    }
}
