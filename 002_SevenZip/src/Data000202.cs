/*
 * Declares Data000202, a field-only record bound by its class attribute to a JSON file path. Each
 * field is tagged with a key string and false. It mixes ints, floats, bools, strings and int
 * arrays. When not assigned, the bool fields default to false and the arrays and strings to null.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data000202.json")]
public class Data000202
{
	[DataClassField("skillID", false)]
	public int skillID;
	[DataClassField("skillName", false)]
	public string skillName;
	[DataClassField("skillDescription", false)]
	public string skillDescription;
	[DataClassField("skillLevel", false)]
	public int skillLevel;
	[DataClassField("skillType", false)]
	public int skillType;
	[DataClassField("priority", false)]
	public int priority;
	/// <summary>
	/// cdTime is a float but initialCDTime is an int, so the two are not interchangeable without a
	/// conversion.
	/// </summary>
	[DataClassField("cdTime", false)]
	public float cdTime;
	[DataClassField("initialCDTime", false)]
	public int initialCDTime;
	[DataClassField("targetType", false)]
	public int targetType;
	[DataClassField("targetChooseType", false)]
	public int targetChooseType;
	[DataClassField("targetChooseCondition", false)]
	public int targetChooseCondition;
	[DataClassField("targetChooseConitionValue", false)]
	public int targetChooseConitionValue;
	[DataClassField("targetOffset", false)]
	public float targetOffset;
	[DataClassField("targetEffectType", false)]
	public int targetEffectType;
	[DataClassField("targetEffectArea", false)]
	public float targetEffectArea;
	[DataClassField("activeType", false)]
	public int activeType;
	[DataClassField("loopCount", false)]
	public int loopCount;
	[DataClassField("loopInterval", false)]
	public float loopInterval;
	[DataClassField("springCount", false)]
	public int springCount;
	[DataClassField("springGap", false)]
	public float springGap;
	[DataClassField("moveType", false)]
	public int moveType;
	[DataClassField("moveDistance", false)]
	public float moveDistance;
	[DataClassField("moveSpeed", false)]
	public int moveSpeed;
	/// <summary>
	/// The bool fields here and further down carry the same attribute form as the int fields, so
	/// only their C# type marks them as flags.
	/// </summary>
	[DataClassField("isMovingLoop", false)]
	public bool isMovingLoop;
	[DataClassField("isPersistent", false)]
	public bool isPersistent;
	/// <summary>
	/// activeState and skillEffectIDs are int arrays that stay null if never assigned, so readers
	/// should check them before indexing.
	/// </summary>
	[DataClassField("activeState", false)]
	public int [] activeState;
	[DataClassField("skillEffectIDs", false)]
	public int [] skillEffectIDs;
	[DataClassField("hasBullet", false)]
	public bool hasBullet;
	[DataClassField("bulletSpeed", false)]
	public int bulletSpeed;
	[DataClassField("castingDistance", false)]
	public float castingDistance;
	[DataClassField("notes", false)]
	public string notes;
	[DataClassField("skillNameID", false)]
	public int skillNameID;
	[DataClassField("skillDescriptionID", false)]
	public int skillDescriptionID;
	[DataClassField("additionSkillPrototypeID", false)]
	public int additionSkillPrototypeID;
	[DataClassField("additionSkillLevel", false)]
	public int additionSkillLevel;
	[DataClassField("additionSkillOrder", false)]
	public int additionSkillOrder;
	[DataClassField("triggerProbability", false)]
	public int triggerProbability;
	[DataClassField("triggerCondition", false)]
	public int triggerCondition;
	/// <summary>
	/// The name skillPhototypeID is used the same way in both key and field, so searches for this
	/// field must use that exact spelling.
	/// </summary>
	[DataClassField("skillPhototypeID", false)]
	public int skillPhototypeID;
	[DataClassField("canTargetRepeat", false)]
	public bool canTargetRepeat;
	[DataClassField("numberOfUse", false)]
	public int numberOfUse;
	[DataClassField("additionSkillCastRate", false)]
	public int additionSkillCastRate;
}
