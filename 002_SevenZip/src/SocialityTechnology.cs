/*
 * Lists sociality technologies in two grids: learned ones from
 * SocialityTechnologyData.mAllianceTechList and the remaining prototypes from the prototype store.
 * Refresh builds or reuses one cell per prototype id, keyed in mLearned and mUnLearned, and sets
 * levels, red points and a combined bonus text; it runs on open and on learn, technology and
 * research events. Clicking a cell opens one of three child popups: learn for an unlearned
 * prototype, max at level 10, and upgrade otherwise. Admin status decides the red points and
 * whether the popups show their action buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class SocialityTechnology : UIWindow
{
    public SocialityTechLearn mSocialityTechLearn;
    public SocialityTechUprade mSocialityTechUprade;
    public SocialityTechMax mSocialityTechMax;

    public UIGrid mLearnGrid;
    public UIGrid mUnLearnGrid;
    public UIPanel mLearnPanel;
    public UIPanel mInfoPanel;
    public UIPanel mUnLearnPanel;
    public GameObject mPrefab;

    public UILabel mBuffDetailLabel;

    private SocialityTechnologyData mData;
    /// <summary>
    /// Both maps are keyed by prototype id, so a prototype keeps one cell while its tech id changes
    /// from level to level.
    /// </summary>
    private Dictionary<int, SocialityTechnologySkillItem> mLearned = new Dictionary<int, SocialityTechnologySkillItem>();
    private Dictionary<int, SocialityTechnologySkillItem> mUnLearned = new Dictionary<int, SocialityTechnologySkillItem>();
    protected override void OnOpen(params object[] args)
    {
        // Lists sit one depth above the window and the three popups two above, so the popups draw
        // over the lists.
        mLearnPanel.depth = myPanel.depth + 1;
        mUnLearnPanel.depth = myPanel.depth + 1;
        mInfoPanel.depth = myPanel.depth + 1;

        mSocialityTechLearn.GetComponent<UIPanel>().depth = base.gameObject.GetComponent<UIPanel>().depth + 2;
        mSocialityTechUprade.GetComponent<UIPanel>().depth = base.gameObject.GetComponent<UIPanel>().depth + 2;
        mSocialityTechMax.GetComponent<UIPanel>().depth = base.gameObject.GetComponent<UIPanel>().depth + 2;

        Refresh();

        AddEventHandler(SocialityEvent.SocialityTechnologyLearnRequest.ToString(), this.Refresh);
        AddEventHandler(SocialityEvent.SocialityTechnologyRequest.ToString(), this.Refresh);
        AddEventHandler(SocialityEvent.SocialityTechnologyResearchRequest.ToString(), this.Refresh);
        
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    bool IsAdmins()
    {
        // True only for career 1 or 2.
        return SocialityInfoData.getCurrent().career == 1 || SocialityInfoData.getCurrent().career == 2 ;
    }

    public void Refresh(params object[] args)
    {
        mData = Singleton<DataManager>.Instance.getData<SocialityTechnologyData>();
        SocialityTechPrototypeDataStore store = Singleton<DataManager>.Instance.getDataStore<SocialityTechPrototypeDataStore>();

        List<SocialityTechPrototypeMetadata> unLearnTech = store.getAll();
        // Setting null and then appending starts the text empty; each learned technology adds one
        // line ending in a newline.
        mBuffDetailLabel.text = null;
        if (mData != null)
        {
            for (int i = 0; i < mData.mAllianceTechList.Count; i++)
            {
                int techId = mData.mAllianceTechList[i];
                SocialityTechnologyMetadata curTech = SocialityTechnologyDataStore.getDataById(techId);
                SocialityTechnologySkillItem cell = null;

                // The first time a prototype appears as learned a cell is created in the learned
                // grid; later refreshes update that same cell.
                if (!mLearned.ContainsKey(curTech.techPrototype))
                {
                    GameObject obj = NGUITools.AddChild(mLearnGrid.gameObject, mPrefab);
                    obj.SetActive(true);
                    cell = obj.GetComponent<SocialityTechnologySkillItem>();

                    mLearned.Add(curTech.techPrototype, cell);
                }
                else
                {
                    cell = mLearned[curTech.techPrototype];

                }

                if (cell != null)
                {
                    cell.Init(SocialityTechPrototypeDataStore.getDataById(curTech.techPrototype));
                    cell.OnClickEvent = OnClickItemLearn;
                    cell.SetLevel(curTech.techLevel.ToString());
                    mBuffDetailLabel.text += Localization.Get(curTech.bonusesDescribedId.ToString()) + "\n";
                    cell.ShowRedPoint(SocialityTechnologyDataStore.bSatifyUpgrade(techId) && IsAdmins());
                }
                // A prototype that moved from unlearned to learned has its old unlearned cell
                // hidden, not destroyed.
                if (mUnLearned.ContainsKey(curTech.techPrototype))
                {
                    GameObject unLearn = mUnLearned[curTech.techPrototype].gameObject;
                    unLearn.SetActive(false);
                }

            }
            for (int i = 0; i < unLearnTech.Count; i++)
            {
                SocialityTechnologySkillItem cell = null;
                // Prototypes with no learned cell get or reuse a cell in the unlearned grid.
                if (!mLearned.ContainsKey(unLearnTech[i].techPrototype))
                {
                    if (!mUnLearned.ContainsKey(unLearnTech[i].techPrototype))
                    {
                        GameObject obj = NGUITools.AddChild(mUnLearnGrid.gameObject, mPrefab);
                        obj.SetActive(true);
                        cell = obj.GetComponent<SocialityTechnologySkillItem>();
                        mUnLearned.Add(unLearnTech[i].techPrototype, cell);
                    }
                    else
                    {
                        cell = mUnLearned[unLearnTech[i].techPrototype];
                    }
                    if (cell != null)
                    {
                        cell.Init(unLearnTech[i]);
                        cell.OnClickEvent = OnClickItemUnLearn;
                        cell.ShowRedPoint(SocialityTechnologyDataStore.bSatifyUnLock(unLearnTech[i].techPrototype) && IsAdmins());
                    }
                }
                
            }

            mLearnGrid.Reposition();
            mUnLearnGrid.Reposition();            
        }
    }

    /// <summary>
    /// Returns the techID of the learned technology whose prototype matches; if none does, it
    /// returns pPropertyId + 1, e.g. prototype 1000 gives 1001. It reads mData, which Refresh sets.
    /// </summary>
    public int GetTechIdByPropertyId(int pPropertyId)
    {
        foreach (int techId in mData.mAllianceTechList)
        {
            SocialityTechnologyMetadata tech = SocialityTechnologyDataStore.getDataById(techId);
            if (tech.techPrototype == pPropertyId)
            {
                return tech.techID;
            }
        }
        return pPropertyId + 1;
    }

    private void OnClickItemUnLearn(int pPropertyId)
    {
        mSocialityTechLearn.OnShow(pPropertyId, IsAdmins());
    }

    private void OnClickItemLearn(int pPropertyId)
    {
        int nTechId = GetTechIdByPropertyId(pPropertyId);
        int level = SocialityTechnologyDataStore.getDataById(nTechId).techLevel;
        // Level 10 opens the max popup, while the upgrade popup itself compares techLevel against
        // techMaxLevel.
        if(level == 10)
        {
            mSocialityTechMax.OnShow(nTechId);
        }
        else
        {
            mSocialityTechUprade.OnShow(GetTechIdByPropertyId(pPropertyId), IsAdmins());
        }
    }

    public void OnCloseButton()
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.SocialityTechnology, true);
    }
}
