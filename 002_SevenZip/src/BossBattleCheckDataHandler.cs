/*
 * Handlers for boss battle replies. Check, open and refresh replies all parse into
 * BossBattleCheckData and raise the same UpdateDetail event, so one detail view serves all three.
 * Start and end raise BattleEvent values for the battle flow. The end reply is not parsed; it
 * triggers a new check request instead. Clearing the cooldown stores its reply and refreshes the
 * diamond resource.
 */
using SimpleJSON;
using UnityEngine;

public class BossBattleCheckDataHandler : BaseDataHandler
{
	public BossBattleCheckDataHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        BossBattleCheckData tBossBattleCheckData = BossBattleCheckData.parseBossBattleCheckData(pJsonNode);
        Singleton<DataManager>.Instance.setData<BossBattleCheckData>(tBossBattleCheckData);

        // UpdateDetail is shared with the open and refresh handlers, which store the same data
        // type.
        RaiseEvent(BossBattleEvent.UpdateDetail.ToString());
    }
}


public class BossBattleClearCDDataHandler : BaseDataHandler
{
	public BossBattleClearCDDataHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        BossBattleClearCDData tBossBattleClearCDData = BossBattleClearCDData.parseBossBattleClearCDData(pJsonNode);
		Singleton<DataManager>.Instance.setData<BossBattleClearCDData>(tBossBattleClearCDData);

        // Only diamonds are refreshed here, since that is the resource the clear changes locally.
        ResourceData.updatePlayerResource(PlayerAttributeType.Diamond);

        RaiseEvent(BossBattleEvent.ClearCD.ToString());
	}
}


public class BossBattleEndDataHandler : BaseDataHandler
{
	public BossBattleEndDataHandler()
		: base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        // The end reply body is ignored; a fresh check request reloads the boss state through a
        // separate reply.
        BossBattleCheckData.requestBossBattleCheckData();

        RaiseEvent(BattleEvent.BossEnd.ToString());
	}

    /// <summary>
    /// Error code -8 raises BossError instead of the default error handling; every other code goes
    /// to the base handler. For example, -8 raises BossError, while -7 goes to base.handlerError.
    /// </summary>
    protected override void handlerError(int pCodeState, JSONNode pJsonNode)
    {
        if (pCodeState == -8)
        {
            RaiseEvent(BattleEvent.BossError.ToString());
        }
        else
        {
            base.handlerError(pCodeState, pJsonNode);
        }
    }
}


public class BossBattleOpenDataHandler : BaseDataHandler
{
	public BossBattleOpenDataHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        // Parsed with the check parser, so an open reply replaces the stored BossBattleCheckData
        // just as a check reply does.
        BossBattleCheckData tBossBattleCheckData = BossBattleCheckData.parseBossBattleCheckData(pJsonNode);
        Singleton<DataManager>.Instance.setData<BossBattleCheckData>(tBossBattleCheckData);

        RaiseEvent(BossBattleEvent.UpdateDetail.ToString());
    }
}


public class BossBattleRefreshDataHandler : BaseDataHandler
{
	public BossBattleRefreshDataHandler()
		: base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        BossBattleCheckData tBossBattleCheckData = BossBattleCheckData.parseBossBattleCheckData(pJsonNode);
        Singleton<DataManager>.Instance.setData<BossBattleCheckData>(tBossBattleCheckData);

        RaiseEvent(BossBattleEvent.UpdateDetail.ToString());
	}
}


public class BossBattleResultDataHandler : BaseDataHandler
{
	public BossBattleResultDataHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        BossBattleResultData tBossBattleResultData = BossBattleResultData.parseBossBattleResultData(pJsonNode);
        Singleton<DataManager>.Instance.setData<BossBattleResultData>(tBossBattleResultData);

        RaiseEvent(BossBattleEvent.Result.ToString());
	}
}


public class BossBattleStartDataHandler : BaseDataHandler
{
	public BossBattleStartDataHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        BossBattleStartData tBossBattleStartData = BossBattleStartData.parseBossBattleStartData(pJsonNode);
        Singleton<DataManager>.Instance.setData<BossBattleStartData>(tBossBattleStartData);

        RaiseEvent(BattleEvent.BossStart.ToString());
    }
}
