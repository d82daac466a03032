/*
 * Shows the player's arena defence team, combat value and remaining protection time. RefreshGroup
 * reads PlayerCompeteData, fills one icon per defence hero and hides the rest, then starts a
 * once-per-second countdown unless one is already running. The select button opens the formation
 * panel in arena-defence mode. When that panel confirms, the chosen hero list is sent as a save
 * request.
 */
using UnityEngine;
using System.Collections.Generic;


public class DefendGroup : MonoBehaviour
{
    public UILabel LeftTimeLabel;

    public GameObject TimeGameObject;

    public UILabel FightingLabel;

    public UILabel PrivityLabel;

    public List<CompeteHeroIcon> HeroIconList;

    private int mShowTime;

    private PlayerCompeteData mPlayerCompeteData;

    public void RefreshGroup()
    {
        mPlayerCompeteData = Singleton<DataManager>.Instance.getData<PlayerCompeteData>();
        if (mPlayerCompeteData == null)
        {
            return;
        }

        // Sorts the shared data's list in place, so other readers of PlayerCompeteData see this
        // order too.
        mPlayerCompeteData.DefendHeroList.Sort(HeroDataStore.compareHero);

        for (int i = 0; i < HeroIconList.Count; i++)
        {
            if (i < mPlayerCompeteData.DefendHeroList.Count)
            {
                HeroIconList[i].gameObject.SetActive(true);
                HeroIconList[i].InitIconByCard(HeroCardData.getHeroCardUnitData(mPlayerCompeteData.DefendHeroList[i]));
            }
            else
            {
                HeroIconList[i].gameObject.SetActive(false);
            }
        }

        
        // ProtectTime divided by 1000 as whole seconds: 90500 gives 90.
        mShowTime = (int)(mPlayerCompeteData.ArenaData.ProtectTime / 1000);
        // A countdown already running is not started again; it just continues from the new
        // mShowTime.
        if (!IsInvoking("CountDownProtectTime"))
        {
            InvokeRepeating("CountDownProtectTime", 0, 1);
        }

        FightingLabel.text = mPlayerCompeteData.CombatValue.ToString();
      }

    private void CountDownProtectTime()
    {
        // The first tick runs at once and decrements first, so 90 shows as 89. At zero the
        // countdown stops and the timer is hidden.
        mShowTime--;
        if (mShowTime <= 0)
        {
            CancelInvoke("CountDownProtectTime");
            TimeGameObject.SetActive(false);
        }
        else
        {
            TimeGameObject.SetActive(true);
            LeftTimeLabel.text = Tools.GetTimeStr(mShowTime, false);
        }
    }

    public void SelectHeroButton()
    {
        FormationPanelRoot tRoot = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.FormationPanel) as FormationPanelRoot;
        tRoot.initFormationPanel(BattleFormationType.ArenaDefence);
        tRoot.sureEvent += RequestSaveDefendTeam;
    }

    public void RequestSaveDefendTeam(List<int> defendHeroList)
    {
        SaveDefendTeamData.RequestSaveDefendData(defendHeroList);
    }
    
}
