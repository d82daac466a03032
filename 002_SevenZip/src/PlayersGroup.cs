/*
 * Shows the refresh cost and the matched opponents from PlayerCompeteData in a fixed set of
 * CompetitorMatchItem slots, hiding slots without an opponent. The change button opens a wait
 * dialog and requests a new opponent list. The add button opens the challenge purchase window.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayersGroup : MonoBehaviour {

    public List<ChallengeData> mChallengerList;

    public List<CompetitorMatchItem> CompetitorList;

    public UILabel RefreshGolden;

    public void RefreshGroup()
    {
        RefreshGolden.text = Singleton<DataManager>.Instance.getData<PlayerCompeteData>().refreshGolden.ToString();
        mChallengerList = Singleton<DataManager>.Instance.getData<PlayerCompeteData>().ChallengeList;
        // A null challenge list leaves every slot as it was.
        if (mChallengerList != null)
        {
            for (int i = 0; i < CompetitorList.Count; i++)
            {
                // With three slots and two challengers, the third slot is hidden.
                if (i < mChallengerList.Count)
                {
                    if (!CompetitorList[i].gameObject.activeSelf)
                    {
                        CompetitorList[i].gameObject.SetActive(true);
                    }
                    CompetitorList[i].Init(mChallengerList[i]);
                }
                else
                {
                    CompetitorList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public void OnAddChallengeCardButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyChallengePanel);
    }

    public void OnChangePlayerButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        ChallengerListData.RequestChallengePlayerListData();
    }
}
