using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 战功赛结算: the stars the server counts for the attack, the stars newly taken and the guild
/// contribution earned. The contribution is shown once, then taken away.
/// </summary>
public class ScoreBattleEndData : BaseData
{
	public int star;
	public int gainStar;
	public int contribution;

	public static void requestScoreBattleEndData(List<HeroBattlePointData> pFriendBps, List<HeroBattlePointData> pEnemyBps)
	{
		JSONClass requestData = new JSONClass();
		requestData["friendBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pFriendBps);
		requestData["enemyBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pEnemyBps);
		requestData["BpStrCIA"] = Singleton<HeroManager>.Instance.getCIA(pFriendBps, pEnemyBps);
        NetworkManager.Instance.sendData(20005, requestData);
	}

	public static ScoreBattleEndData parseScoreBattleEndData(JSONNode pNode)
	{
		ScoreBattleEndData data = new ScoreBattleEndData();
		data.star = (int)pNode["star"];
		data.gainStar = (int)pNode["gainStar"];
		data.contribution = (int)pNode["contribution"];
		return data;
	}

	public static ScoreBattleEndData getCurrent()
	{
		ScoreBattleEndData data = DataManager.Instance.getData<ScoreBattleEndData>();
		return data;
	}

	public bool hasUnShowedContribution()
	{
		return contribution > 0;
	}

	/// <summary>
	/// Returns the contribution not yet shown and clears it, so it is shown only once.
	/// </summary>
	public int takeContributionAway()
	{
		int tContribution = contribution;
		contribution = 0;
		return tContribution;
	}
}
