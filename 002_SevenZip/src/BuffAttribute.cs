/*
 * Holds one buff's configuration on its game object, filled from buff metadata by
 * loadFromBuffMetadata; Buff reads it when activating, charging and finishing. Integer codes in
 * the metadata are cast to enums, and effect IDs are resolved through the effect data store into
 * BuffEffect objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuffAttribute : MonoBehaviour
{
    public int buffID;
    public string buffName;
    public string buffDescription;
    public int buffLevel;
    public BuffType buffType;
    public int conflictID;
    public float persistTime;
    public BuffConsumeType consumeType;
    public int consumableValue;
    public BuffNestificationType nestificationType;
    public int nestificationLimit;
    public List<HeroImmunitySignType> openedImmunitySigns;
    public List<HeroControlledSignType> openedControlledSigns;
    public BuffEffect[] buffEffects;
    /// <summary>
    /// loadFromBuffMetadata does not set the three prefabs, so they keep whatever the component
    /// already holds; Buff spawns each one only when it is non-null.
    /// </summary>
    public GameObject buffPrefab;
    public GameObject persistPrefab;
    public GameObject destroyPrefab;

    public void loadFromBuffMetadata(BuffMetadata tData)
    {
        buffID = tData.buffID;
        buffName = tData.buffName;
        buffDescription = tData.buffDescription;
        buffLevel = tData.buffLevel;
        buffType = (BuffType)tData.buffType;
        conflictID = tData.conflictID;
        persistTime = tData.persistTime;
        consumeType = (BuffConsumeType)tData.consumeType;
        consumableValue = tData.consumableValue;
        nestificationType = (BuffNestificationType)tData.nestificationType;
        nestificationLimit = tData.nestificationLimit;

        // The lists are rebuilt on each load, so a repeated load replaces the earlier signs
        // instead of appending to them.
        openedImmunitySigns = new List<HeroImmunitySignType>();
        foreach (int pSign in tData.openedImmuneSigns)
        {
            openedImmunitySigns.Add((HeroImmunitySignType)pSign);
        }
        openedControlledSigns = new List<HeroControlledSignType>();
        foreach (int pSign in tData.openedSigns)
        {
            openedControlledSigns.Add((HeroControlledSignType)pSign);
        }

        buffEffects = new BuffEffect[tData.buffEffectIDs.Length];
        for (int i = 0; i < tData.buffEffectIDs.Length; i++)
        {
            BuffEffect tEffect = new BuffEffect();
            BuffEffectMetadata tEffectData = BuffEffectDataStore.getDataByBuffEffectID(tData.buffEffectIDs[i]);
            // An ID with no metadata still gets a default BuffEffect, which keeps the array the
            // same length and order as the ID list.
            if (tEffectData != null)
            {
                tEffect.loadFromBuffEffectMetadata(tEffectData);
            }
            buffEffects[i] = tEffect;
        }
    }
}
