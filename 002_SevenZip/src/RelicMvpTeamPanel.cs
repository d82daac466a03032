/*
 * Shows the two hero teams and their combat values for one MVP entry as a popup opened from
 * RelicMVPInfoGroup's view button. Opening activates the object and scales it in. Closing scales
 * it out and deactivates the object only when the reverse tween finishes, through a callback
 * hooked onto the shared TweenScale.
 */
using UnityEngine;
using System.Collections.Generic;

public class RelicMvpTeamPanel : MonoBehaviour
{
    public TweenScale               mTweenScale;

    public UILabel                  Team1Combat;
    public UILabel                  Team2Combat;
    public UILabel                  NoTeam1Label;
    public UILabel                  NoTeam2Label;
    public GameObject               Team1ListRoot;
    public GameObject               Team2ListRoot;
    public List<BaseHeroIcon>       Team1HeroIconList;
    public List<BaseHeroIcon>       Team2HeroIconList;

    public void OpenMvpInfoPanel(RelicMVPInfo tMvpInfo)
    {
        gameObject.SetActive(true);
        // Clearing here drops any deactivate callback left by CloseButton. Without it, that
        // callback would hide the popup as soon as the forward tween ends.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();

        Team1Combat.text = tMvpInfo.Team1Combat.ToString();
        Team2Combat.text = tMvpInfo.Team2Combat.ToString();
        // An empty team shows its placeholder label instead of the icon row. Otherwise icons fill
        // in order and spare icons are hidden. Heroes beyond the number of icons are not shown.
        if(tMvpInfo.Team1HeroList.Count > 0)
        {
            NoTeam1Label.gameObject.SetActive(false);
            Team1ListRoot.gameObject.SetActive(true);
            for(int i = 0; i < Team1HeroIconList.Count; i ++)
            {
                if(i < tMvpInfo.Team1HeroList.Count)
                {
                    Team1HeroIconList[i].gameObject.SetActive(true);
                    Team1HeroIconList[i].InitIcon(tMvpInfo.Team1HeroList[i].ToBaseHeroData());
                }
                else
                {
                     Team1HeroIconList[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            NoTeam1Label.gameObject.SetActive(true);
            Team1ListRoot.gameObject.SetActive(false);  
        }

        if (tMvpInfo.Team2HeroList.Count > 0)
        {
            NoTeam2Label.gameObject.SetActive(false);
            Team2ListRoot.gameObject.SetActive(true);
            for (int i = 0; i < Team2HeroIconList.Count; i++)
            {
                if (i < tMvpInfo.Team2HeroList.Count)
                {
                    Team2HeroIconList[i].gameObject.SetActive(true);
                    Team2HeroIconList[i].InitIcon(tMvpInfo.Team2HeroList[i].ToBaseHeroData());
                }
                else
                {
                    Team2HeroIconList[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            NoTeam2Label.gameObject.SetActive(true);
            Team2ListRoot.gameObject.SetActive(false);
        }
    }

    public void CloseButton()
    {
        // Clearing first keeps exactly one deactivate callback, even if close is pressed several
        // times.
        mTweenScale.onFinished.Clear();
        mTweenScale.onFinished.Add(new EventDelegate(SetInActive));
        mTweenScale.PlayReverse();
    }

    private void SetInActive()
    {
        gameObject.SetActive(false);
    }
}
