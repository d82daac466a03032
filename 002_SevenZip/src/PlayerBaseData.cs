/// 
/// 玩家基本信息
/// 

using SimpleJSON;

public class PlayerBaseData
{
	public int level; //等级
	public long exp; //经验
	public long diamond; //钻石
	public long golden; //金钱
	public int energy; //体力
	public PlayerBaseData()
	{
		
	}
	
	//解析基本数据
	public static PlayerBaseData ParseBaseData(JSONNode pJsonNode)
	{
		// Copies level, experience, diamonds, gold and energy from the node, with energy taken
		// from the tiLi key. BattleEndData uses this for its playerData field.
		PlayerBaseData tData = new PlayerBaseData();
		tData.level = (int)pJsonNode["level"];
		tData.exp = (long)pJsonNode["exp"];
		tData.diamond = (long)pJsonNode["diamond"];
		tData.golden = (long)pJsonNode["golden"];
		tData.energy = (int)pJsonNode["tiLi"];
		return tData;
	}
	
}
