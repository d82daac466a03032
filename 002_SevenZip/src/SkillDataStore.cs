/// <summary>
/// 技能静态数据
/// </summary>
public class SkillDataStore : BaseDataStore<SkillMetadata>
{

	/// <summary>
	/// The key is skillPhototypeID followed directly by skillLevel as text, so prototype 1001 at
	/// level 5 gives "10015". getDataByLevelAndPrototypeID builds the same string, prototype first,
	/// so both must change together.
	/// </summary>
	protected override string getKey(SkillMetadata pMetadata)
	{
		return pMetadata.skillPhototypeID.ToString() + pMetadata.skillLevel.ToString();
	}
	
	/// <summary>
	/// Takes the level first and the prototype second, the reverse of the key order. Swapping the
	/// arguments looks up a different key.
	/// </summary>
	public static SkillMetadata getDataByLevelAndPrototypeID(int pLevel, int pPrototypeID)
	{
		SkillDataStore store = Singleton<DataManager>.Instance.getDataStore<SkillDataStore>();
		if(store != null)
		{
			// Builds the key in the same prototype-then-level order as getKey, and returns null
			// when the store or row is missing.
			object data = store.getMetadataWithKey(pPrototypeID.ToString() + pLevel.ToString());
			if(data != null)
			{
				return data as SkillMetadata;
			}
		}
		return null;
	}
}

/// <summary>
/// One row per skill level tied to SkillDataStore. skillPhototypeID is the field getKey reads,
/// spelled as in its JSON key.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data000202.json")]
[DataBaseClass(typeof(SkillDataStore))]
public class SkillMetadata : BaseMetadata
{
	[DataClassField("skillID")]
	public int skillID;
	[DataClassField("skillName")]
	public string skillName;
	[DataClassField("skillDescription")]
	public string skillDescription;
	[DataClassField("skillLevel")]
	public int skillLevel;
	[DataClassField("skillType")]
	public int skillType;
	[DataClassField("priority")]
	public int priority;
	/// <summary>
	/// Timing and range values mix types: cdTime, loopInterval, springGap, moveDistance,
	/// targetOffset, targetEffectArea and castingDistance are floats. initialCDTime, moveSpeed and
	/// bulletSpeed are ints.
	/// </summary>
	[DataClassField("cdTime")]
	public float cdTime;
	[DataClassField("initialCDTime")]
	public int initialCDTime;
	[DataClassField("targetType")]
	public int targetType;
	[DataClassField("targetChooseType")]
	public int targetChooseType;
	[DataClassField("targetChooseCondition")]
	public int targetChooseCondition;
	[DataClassField("targetChooseConitionValue")]
	public int targetChooseConitionValue;
	[DataClassField("targetOffset")]
	public float targetOffset;
	[DataClassField("targetEffectType")]
	public int targetEffectType;
	[DataClassField("targetEffectArea")]
	public float targetEffectArea;
	[DataClassField("activeType")]
	public int activeType;
	[DataClassField("loopCount")]
	public int loopCount;
	[DataClassField("loopInterval")]
	public float loopInterval;
	[DataClassField("springCount")]
	public int springCount;
	[DataClassField("springGap")]
	public float springGap;
	[DataClassField("moveType")]
	public int moveType;
	[DataClassField("moveDistance")]
	public float moveDistance;
	[DataClassField("moveSpeed")]
	public int moveSpeed;
	/// <summary>
	/// isMovingLoop, isPersistent, hasBullet and canTargetRepeat are bool fields.
	/// </summary>
	[DataClassField("isMovingLoop")]
	public bool isMovingLoop;
	[DataClassField("isPersistent")]
	public bool isPersistent;
	[DataClassField("activeState")]
	public int[] activeState;
	[DataClassField("skillEffectIDs")]
	public int[] skillEffectIDs;
	[DataClassField("hasBullet")]
	public bool hasBullet;
	[DataClassField("bulletSpeed")]
	public int bulletSpeed;
	[DataClassField("castingDistance")]
	public float castingDistance;
	[DataClassField("notes")]
	public string notes;
	[DataClassField("skillNameID")]
	public int skillNameID;
	[DataClassField("skillDescriptionID")]
	public int skillDescriptionID;
	[DataClassField("additionSkillPrototypeID")]
	public int additionSkillPrototypeID;
	[DataClassField("additionSkillLevel")]
	public int additionSkillLevel;
	[DataClassField("additionSkillOrder")]
	public int additionSkillOrder;
	[DataClassField("triggerProbability")]
	public int triggerProbability;
	[DataClassField("triggerCondition")]
	public int triggerCondition;
	[DataClassField("skillPhototypeID")]
	public int skillPhototypeID;
	[DataClassField("canTargetRepeat")]
	public bool canTargetRepeat;
	[DataClassField("numberOfUse")]
	public int numberOfUse;
	[DataClassField("additionSkillCastRate")]
	public int additionSkillCastRate;
	public SkillMetadata(){}
}
