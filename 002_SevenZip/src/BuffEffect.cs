/*
 * Serializable data for one buff effect, copied from effect metadata; Buff uses effectType to
 * choose which effect component to add.
 */
using System;

[Serializable]
public class BuffEffect
{
	public int effectID;
	public BuffEffectType effectType;
	public int effectValue;
	public HeroAttributeType relativeAttributeID;
	public float relativeAttributeFactor;
	public BuffEffectSource effectAttributeSource;
	public float loopInterval;

	public BuffEffect()
	{
	}

	/// <summary>
	/// Copies every field without checks, and a C# integer-to-enum cast accepts values with no
	/// named member.
	/// </summary>
	public void loadFromBuffEffectMetadata(BuffEffectMetadata tData)
	{
		effectID = tData.buffEffectID;
		effectType = (BuffEffectType)tData.effectType;
		effectValue = tData.effectValue;
		relativeAttributeID = (HeroAttributeType)tData.relativeAttributeID;
		relativeAttributeFactor = tData.relativeAttributeFactor;
		effectAttributeSource = (BuffEffectSource)tData.effectSource;
		loopInterval = tData.loopInterval;
	}
}
