/*
 * Declares Data001111, a field-only record bound by its class attribute to a JSON file path, with
 * each field tagged by a key string and false. Rewards come in three numbered groups, each a set
 * of separate fields rather than one array of records. Code handling all three groups must
 * therefore repeat the access for each group.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data001111.json")]
public class Data001111
{
	[DataClassField("mapId", false)]
	public int mapId;
	[DataClassField("openLevel", false)]
	public int openLevel;
	[DataClassField("levelId", false)]
	public int [] levelId;
	[DataClassField("openDialogueID", false)]
	public int [] openDialogueID;
	[DataClassField("overDialogueID", false)]
	public int [] overDialogueID;
	/// <summary>
	/// Each numbered group spreads over starNRewards, rewardsNItem, rewardsNDiamond, rewardsNGold
	/// and rewardsNNumber, declared in two places in this class. rewardsNItem and rewardsNNumber
	/// are independent arrays.
	/// </summary>
	[DataClassField("star1Rewards", false)]
	public int star1Rewards;
	[DataClassField("rewards1Item", false)]
	public int [] rewards1Item;
	[DataClassField("star2Rewards", false)]
	public int star2Rewards;
	[DataClassField("rewards2Item", false)]
	public int [] rewards2Item;
	[DataClassField("star3Rewards", false)]
	public int star3Rewards;
	[DataClassField("rewards3Item", false)]
	public int [] rewards3Item;
	[DataClassField("mapPicture", false)]
	public string mapPicture;
	[DataClassField("mapName", false)]
	public string mapName;
	[DataClassField("mapNamePicture", false)]
	public string mapNamePicture;
	[DataClassField("rewards1Diamond", false)]
	public int rewards1Diamond;
	[DataClassField("rewards1Gold", false)]
	public int rewards1Gold;
	[DataClassField("rewards1Number", false)]
	public int [] rewards1Number;
	[DataClassField("rewards2Diamond", false)]
	public int rewards2Diamond;
	[DataClassField("rewards2Gold", false)]
	public int rewards2Gold;
	[DataClassField("rewards2Number", false)]
	public int [] rewards2Number;
	[DataClassField("rewards3Diamond", false)]
	public int rewards3Diamond;
	[DataClassField("rewards3Gold", false)]
	public int rewards3Gold;
	[DataClassField("rewards3Number", false)]
	public int [] rewards3Number;
	[DataClassField("nextMapID", false)]
	public int nextMapID;
	[DataClassField("mapDescribe", false)]
	public string mapDescribe;
	[DataClassField("mapDescribeID", false)]
	public int mapDescribeID;
	[DataClassField("dropOutIDs", false)]
	public int [] dropOutIDs;
	/// <summary>
	/// Key and field use a lowercase id here, unlike mapId and the other ID fields.
	/// </summary>
	[DataClassField("mapNameid", false)]
	public int mapNameid;
}
