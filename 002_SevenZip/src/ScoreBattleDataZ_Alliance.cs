/*
 * Models the score battle screens. ScoreBattleCheckData reads the state first, then only the
 * fields that state carries: lineup and member data while signing up, matching or waiting, and
 * battle progress otherwise. Two methods patch a held instance after other replies:
 * updateSignUpState takes the member list from a sign-up result, and updateDefence rebuilds the
 * lineup from hero ids using local hero card data. ScoreBattleAlliedData holds another player's
 * summary and lineup, requested by target id under 20006. Both classes sort parsed lineups with
 * DefenceHero.compareDefenceHero.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 战功赛阵法数据.
/// </summary>
public class ScoreBattleAlliedData : BaseData
{
	public GuildMemberGlance memberInfo;
	public List<DefenceHero> defenceHeroes;
	
	public static void requestScoreBattleAlliedData(long pTargetID)
	{
		JSONClass requestData = new JSONClass();
		requestData["targetId"] = pTargetID;
        NetworkManager.Instance.sendData(20006, requestData);
	}
	
	public static ScoreBattleAlliedData parseScoreBattleAlliedData(JSONNode pNode)
	{
		ScoreBattleAlliedData data = new ScoreBattleAlliedData();
		
		data.memberInfo = GuildMemberGlance.parseGuildMemberGlance(pNode["playerData"]);
		data.defenceHeroes = new List<DefenceHero>();
		// A missing lineupData leaves defenceHeroes empty rather than null.
		if(pNode["lineupData"] is JSONArray)
		{
			JSONArray defenceList = (JSONArray)pNode["lineupData"];
			foreach(JSONNode defenceNode in defenceList)
			{
				data.defenceHeroes.Add(DefenceHero.parseDefenceHero(defenceNode));
			}
			data.defenceHeroes.Sort(DefenceHero.compareDefenceHero);
		}
		
		return data;
	}
	
	public static ScoreBattleAlliedData getCurrent()
	{
		ScoreBattleAlliedData data = DataManager.Instance.getData<ScoreBattleAlliedData>();
		return data;
	}
}

/// <summary>
/// 战功赛开局的界面基础数据.
/// </summary>
public class ScoreBattleCheckData : BaseData
{
	/// <summary>
	/// Compared against ScoreBattleState values cast to int.
	/// </summary>
	public int state;
	public long timeLeft;
	public int participantCount;
	
	// wait state
	public bool hasSetDefence;
	public int battlePoint;
	public List<DefenceHero> defenceHeroes;
	public List<GuildMember> members;
	
	// sign up state
	public bool hasSignUp;

	// match state
	public int joinedGuilds;
	public int compansationScore;

	// battle state	
	public bool isInBattle;
	public int gainStar;
	public int attackCount;
	public int gainScore;

	// battle detail
	public ScoreBattleDetail battleDetail;
	
	public static void requestScoreBattleCheckData()
	{		
		JSONClass sendData = new JSONClass();
        NetworkManager.Instance.sendData(20000, sendData);
	}
	
	public static ScoreBattleCheckData parseScoreBattleCheckData(JSONNode pNode)
	{
		ScoreBattleCheckData data = new ScoreBattleCheckData();
		data.state = (int)pNode["state"];
		data.timeLeft = pNode["time"].AsLong;
		// The reply's group field is stored as participantCount.
		data.participantCount = (int)pNode["group"];
		
		// SignUp, Match and Wait carry the lineup and member data; the other states carry battle
		// progress.
		bool isReady = (data.state == (int)ScoreBattleState.SignUp || data.state == (int)ScoreBattleState.Match || data.state == (int)ScoreBattleState.Wait);

		if(isReady)
		{			
			if(data.state == (int)ScoreBattleState.SignUp)
			{
				// hasSignUp is read only in SignUp; in other states it stays false unless
				// updateSignUpState sets it.
				data.hasSignUp = (int)pNode["signup"]==1;
			}
			else if(data.state == (int)ScoreBattleState.Match)
			{
				data.joinedGuilds = (int)pNode["allianceCount"];
				data.compansationScore = (int)pNode["recoScore"];
			}
			// Read in all three ready states, after any state-specific fields.
			data.hasSetDefence = (int)pNode["lineup"]==1; 
			data.battlePoint = (int)pNode["battlePower"];
			// With no lineup, defenceHeroes stays null; updateDefence creates the list when it
			// runs.
			if(data.hasSetDefence)
			{
				data.defenceHeroes = new List<DefenceHero>();
				if(pNode["lineupData"] is JSONArray)
				{
					JSONArray defenceList = (JSONArray)pNode["lineupData"];
					foreach(JSONNode defenceNode in defenceList)
					{
						data.defenceHeroes.Add(DefenceHero.parseDefenceHero(defenceNode));
					}
					data.defenceHeroes.Sort(DefenceHero.compareDefenceHero);
				}
			}
			
			data.members = new List<GuildMember>();
			JSONArray memberList = (JSONArray)pNode["memberList"];
			foreach(JSONNode memberNode in memberList)
			{
				// The flag passed is true in Match, the signup value in SignUp, and false in Wait,
				// where hasSignUp is not read.
				data.members.Add(GuildMember.parseGuildMember(memberNode, data.hasSignUp || data.state==(int)ScoreBattleState.Match));
			}
		}
		else
		{
			// In these states members and defenceHeroes stay null.
			data.isInBattle = (int)pNode["inBattle"]==1;
			data.gainStar = (int)pNode["gainStar"];
			data.attackCount = (int)pNode["attackCount"];
			data.gainScore = (int)pNode["gainScore"];
			data.battleDetail = ScoreBattleDetail.parseScoreBattleDetail(pNode["battleInfo"]);
		}
	
		return data;
	}
	
	public static ScoreBattleCheckData getCurrent()
	{
		ScoreBattleCheckData data = DataManager.Instance.getData<ScoreBattleCheckData>();
		return data;
	}
	
	public void updateSignUpState(ScoreBattleSignUpData pData)
	{
		// The old list object is cleared, which also empties it for any other reference to it.
		// members then points to a new list copied from pData.members.
		hasSignUp = true;
		if(members != null)
		{
			members.Clear();
		}
		else
		{
			members = new List<GuildMember>();
		}
		members = new List<GuildMember>(pData.members);
	}
	
	public void updateDefence(ScoreBattleDefenceData pData)
	{
		// An empty id list marks the defence as unset but still clears the hero list.
		hasSetDefence = pData.defenceHeroIDs.Count>0;
		battlePoint = pData.battlePoint;
		if(defenceHeroes != null)
		{
			defenceHeroes.Clear();
		}
		else
		{
			defenceHeroes = new List<DefenceHero>();
		}
		// Heroes keep the order of defenceHeroIDs; unlike parsing, no sort is applied here.
		for(int i=0; i<pData.defenceHeroIDs.Count; i++)
		{
			int heroID = pData.defenceHeroIDs[i];
			// Level, quality, star and avatar come from the player's own hero card for that id.
			HeroCardUnitData heroCardData = HeroCardData.getHeroCardUnitData(heroID);
			HeroMetadata heroMetadata = HeroDataStore.getDataByHeroID(heroID);
			DefenceHero defence = new DefenceHero();
			defence.heroID = heroID;
			defence.heroLevel = heroCardData.heroBaseData.heroLevel;
			defence.heroQuality = heroCardData.heroBaseData.quality;
			defence.heroStar = heroCardData.heroBaseData.star;
            defence.heroAvatarIndex = heroCardData.heroBaseData.avatarIndex;
			defenceHeroes.Add(defence);
		}
	}
}
