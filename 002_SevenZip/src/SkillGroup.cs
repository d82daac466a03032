/*
 * Keeps four SkillItem tiles in step with one hero. RefreshPanel records the hero and draws slots
 * 1 to 4 into list entries 0 to 3. The hero-change event redraws them, and a tile click opens the
 * skill upgrade panel on the hero info window.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillGroup : MonoNotifier
{
    private int m_heroId;
    public List<SkillItem> SkillList;
    private void  Awake()
    {
        // Registered once in Awake, so the handler stays for the component's lifetime and relies
        // on m_heroId having been set by RefreshPanel.
        AddEventHandler(HeroDataEvent.SingleHeroDataChange.ToString(),HeroDataChangeHandle);
    }

    public void RefreshPanel(int heroId)
    {
        m_heroId = heroId;
        HeroCardUnitData unitCard = HeroCardData.getHeroCardUnitData(heroId);
        //更新技能
        SkillList[0].InitItem(unitCard, 1);
        SkillList[1].InitItem(unitCard, 2);
        SkillList[2].InitItem(unitCard, 3);
        SkillList[3].InitItem(unitCard, 4);
        for (int i = 0; i < SkillList.Count; i++)
        {
            // Plain assignment, so repeated refreshes do not stack handlers.
            SkillList[i].EventSkillItem = OnSkillItemEvent;
        }
    }

    public void HeroDataChangeHandle(params  object[] args)
    {
        // Only a change of the hero this group shows redraws the tiles.
        HeroCardUnitData unitCard = (HeroCardUnitData) args[0];
        if (unitCard.heroBaseData.heroId != m_heroId)
        {
            return;
        }
        SkillList[0].InitItem(unitCard, 1);
        SkillList[1].InitItem(unitCard, 2);
        SkillList[2].InitItem(unitCard, 3);
        SkillList[3].InitItem(unitCard, 4);
    }

    public void OnSkillItemEvent(int skillPos)
    {
        HeroInfoGainMark.GetInstance().SkillGain = true;
        HeroInfoGainMark.GetInstance().SkillPos = skillPos;
        HeroInfoPanel heroPanel = (HeroInfoPanel)Singleton<UIWindowManager>.Instance.GetWindow(WindowID.HeroInfoPanel);
        heroPanel.HighSkillGroupDepth();
        heroPanel.mUpdateSkillPanel.showPanel(m_heroId,skillPos);
    }

}
