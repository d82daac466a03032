/*
 * Handlers for score battle replies, each parsing its reply into its own data type, storing it in
 * DataManager and raising a ScoreBattleEvent or BattleEvent. Defence and sign-up replies also
 * patch the stored ScoreBattleCheckData in place, so views built on it update without a new check.
 * The end handler stores the result, requests fresh check data and maps error code -8 to its own
 * event. Start and end raise BattleEvent values, which tie these replies to the battle flow rather
 * than the score battle views.
 */
using SimpleJSON;
using UnityEngine;

public class ScoreBattleAlliedDataHandler : BaseDataHandler
{
    public ScoreBattleAlliedDataHandler()
    : base()
    {

    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        ScoreBattleAlliedData mScoreBattleAlliedData = ScoreBattleAlliedData.parseScoreBattleAlliedData(pJsonNode);
        Singleton<DataManager>.Instance.setData<ScoreBattleAlliedData>(mScoreBattleAlliedData);

        RaiseEvent(ScoreBattleEvent.CheckAllied.ToString());
    }
}


public class ScoreBattleCheckDataHandler : BaseDataHandler
{
    public ScoreBattleCheckDataHandler()
    : base()
    {

    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        ScoreBattleCheckData mScoreBattleCheckData = ScoreBattleCheckData.parseScoreBattleCheckData(pJsonNode);
        Singleton<DataManager>.Instance.setData<ScoreBattleCheckData>(mScoreBattleCheckData);

        RaiseEvent(ScoreBattleEvent.Check.ToString());
    }
}


public class ScoreBattleDefenceDataHandler : BaseDataHandler
{
    public ScoreBattleDefenceDataHandler()
    : base()
    {

    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        ScoreBattleDefenceData mScoreBattleDefenceData = ScoreBattleDefenceData.parseScoreBattleDefenceData(pJsonNode);
        Singleton<DataManager>.Instance.setData<ScoreBattleDefenceData>(mScoreBattleDefenceData);

        // The current check data is patched with the new defence, so views reading it see the
        // change without a new check request.
        ScoreBattleCheckData.getCurrent().updateDefence(mScoreBattleDefenceData);

        RaiseEvent(ScoreBattleEvent.SetDefence.ToString());
    }
}


public class ScoreBattleEndDataHandler : BaseDataHandler
{
    public ScoreBattleEndDataHandler()
    : base()
    {

    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        ScoreBattleEndData mScoreBattleEndData = ScoreBattleEndData.parseScoreBattleEndData(pJsonNode);
        Singleton<DataManager>.Instance.setData<ScoreBattleEndData>(mScoreBattleEndData);

        // A new check request follows the end, so the score battle overview reloads from the
        // server.
        ScoreBattleCheckData.requestScoreBattleCheckData();

        RaiseEvent(BattleEvent.ScoreEnd.ToString());
    }

    /// <summary>
    /// Code -8 raises ScoreError instead of the default error handling; every other code is passed
    /// to the base handler.
    /// </summary>
    protected override void handlerError(int pCodeState, JSONNode pJsonNode)
    {
        if (pCodeState == -8)
        {
            RaiseEvent(BattleEvent.ScoreError.ToString());
        }
        else
        {
            base.handlerError(pCodeState, pJsonNode);
        }
    }
}


public class ScoreBattleGarrisonDataHandler : BaseDataHandler
{
    public ScoreBattleGarrisonDataHandler()
    : base()
    {

    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        ScoreBattleGarrisonData mScoreBattleGarrisonData = ScoreBattleGarrisonData.parseScoreBattleGarrisonData(pJsonNode);
        Singleton<DataManager>.Instance.setData<ScoreBattleGarrisonData>(mScoreBattleGarrisonData);

        RaiseEvent(ScoreBattleEvent.CheckGarrison.ToString());
    }
}


public class ScoreBattleRankListDataHandler : BaseDataHandler
{
    public ScoreBattleRankListDataHandler()
    : base()
    {

    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        ScoreBattleRankListData mScoreBattleRankListData = ScoreBattleRankListData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<ScoreBattleRankListData>(mScoreBattleRankListData);

        RaiseEvent(ScoreBattleEvent.RankList.ToString());
    }
}


public class ScoreBattleSignUpDataHandler : BaseDataHandler
{
    public ScoreBattleSignUpDataHandler()
        : base()
    {

    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        ScoreBattleSignUpData mScoreBattleSignUpData = ScoreBattleSignUpData.parseScoreBattleSignUpData(pJsonNode);
        Singleton<DataManager>.Instance.setData<ScoreBattleSignUpData>(mScoreBattleSignUpData);
        // The sign-up state is copied into the current check data, so views reading it show the
        // new state.
        ScoreBattleCheckData.getCurrent().updateSignUpState(mScoreBattleSignUpData);

        RaiseEvent(ScoreBattleEvent.SignUp.ToString());
    }
}


public class ScoreBattleStartDataHandler : BaseDataHandler
{
    public ScoreBattleStartDataHandler()
        : base()
    {

    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        ScoreBattleStartData mScoreBattleStartData = ScoreBattleStartData.parseScoreBattleStartData(pJsonNode);
        Singleton<DataManager>.Instance.setData<ScoreBattleStartData>(mScoreBattleStartData);

        RaiseEvent(BattleEvent.ScoreStart.ToString());
    }
}
