/*
 * Declares Data001414, a field-only record bound to a JSON file path, with each field tagged by a
 * key string and false. The four skill levels are separate int fields. ifBoss is its only bool and
 * defaults to false if unassigned.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data001414.json")]
public class Data001414
{
	[DataClassField("monsterID", false)]
	public int monsterID;
	[DataClassField("heroID", false)]
	public int heroID;
	[DataClassField("heroLevel", false)]
	public int heroLevel;
	[DataClassField("heroColour", false)]
	public int heroColour;
	[DataClassField("heroStar", false)]
	public int heroStar;
	[DataClassField("heroEquip", false)]
	public int [] heroEquip;
	[DataClassField("equipSagecraft", false)]
	public int [] equipSagecraft;
	[DataClassField("ifBoss", false)]
	public bool ifBoss;
	[DataClassField("quality", false)]
	public int quality;
	[DataClassField("skill1Level", false)]
	public int skill1Level;
	[DataClassField("skill2Level", false)]
	public int skill2Level;
	[DataClassField("skill3Level", false)]
	public int skill3Level;
	[DataClassField("skill4Level", false)]
	public int skill4Level;
	[DataClassField("avatarIndex", false)]
	public int avatarIndex;
}
