/*
 * Turns a guild member into the fields one sign-up row needs, depending on whether the member has
 * already signed up.
 */
using UnityEngine;
using System.Collections.Generic;

public class MemberSignUpConfig {

	public bool isMaster;
	public bool hasSignUp;
	public bool hasDefence;
	public string memberIcon;
	public string memberName;
	public int memberLevel;
	public int memberBattlePoint;
	public string lastLoginTime;
	public List<DefenceHero> defenceHeroes;

	public static MemberSignUpConfig configMemberSignUpWithData(GuildMember pMember, bool pIsMaster, bool pHasSignUp){
		MemberSignUpConfig tConfig = new MemberSignUpConfig();
		tConfig.isMaster = pIsMaster;
		tConfig.hasSignUp = pHasSignUp;
		// A member counts as having a defence only when their battle point is above zero.
		tConfig.hasDefence = pMember.battlePoint > 0;
		tConfig.memberIcon = pMember.playerAvatar;
		tConfig.memberName = pMember.playerName;
		tConfig.memberLevel = pMember.playerLevel;
		// Only one group of fields is filled: battle point and last-login text for members who
		// have not signed up, or defence heroes for those who have. The other group stays at its
		// default.
		if(!tConfig.hasSignUp){
			tConfig.memberBattlePoint = pMember.battlePoint;
			tConfig.lastLoginTime = Tools.GetOnlineTime(pMember.loginTime);
		}else{
			tConfig.defenceHeroes = new List<DefenceHero>(pMember.defenceHeroes);
		}
		return tConfig;
	}
}
