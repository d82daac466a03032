/*
 * Shows one matched opponent on the arena screen. Init stores the ChallengeData and fills the
 * labels, the challenge button starts an arena battle against that opponent, and the icon button
 * opens the competitor info window. MatcherCompetitor only holds an opponent's display fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompetitorMatchItem : MonoBehaviour {

    public UILabel NameLabel;

    public UILabel ScoreLabel;

    public UILabel FightLabel;

    public UITexture IconSprite;

    public UILabel LevleLabel;

    ChallengeData mChallengeData;
    
    public void Init(ChallengeData matcher)
    {
        mChallengeData = matcher;
        NameLabel.text = matcher.PlayerName;
        IconSprite.mainTexture = ResourceLoader.loadHeroIcon(matcher.Avatar);
        FightLabel.text = matcher.CombatValue.ToString();
        ScoreLabel.text = matcher.Score.ToString();
        LevleLabel.text ="LV."+ matcher.Level.ToString();
    }

    public void ChallengeButton()
    {
        // A challenge needs at least one of this bag item. Without one, only a tip opens.
        if (BagData.GetItemCount(20000148) > 0)
        {
            // The target and the non-revenge flag are stored on GameCore before the state change,
            // so they are in place when the battle state runs.
            GameCore.singleTon().targetPlayerID = mChallengeData.TargetId;
            GameCore.singleTon().isRevenge = false;
            Singleton<GameStateManager>.Instance.changeState(GameStateType.ArenaBattleMapState);
        }
        else
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NotEnoughChallenge"));
        }
    }

    public void OnIconButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.CompetitorInfoPanel, mChallengeData.TargetId);
    }
}

public class MatcherCompetitor
{
    public int MatchId;
    public string Icon;
    public int Level;
    public int Fight;
    public int Score;
    public int Rank;
    public string Name;
    public string Group;
    public List<HeroCardUnitData> HeroList;
}
