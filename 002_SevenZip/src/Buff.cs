/*
 * Manages one buff on a hero from setup to expiry. initBuff loads the configured attributes and
 * records the hero and the source skill. activeBuff must come after it, since it reads those to
 * spawn visual effects, add one effect component per configured effect, open immunity and
 * controlled signs, and schedule finishBuff after the persist time. chargeBuff and consumeBuff
 * then change the remaining time and the absorb value. finishBuff undoes what activeBuff opened
 * and then destroys the buff's object.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(BuffAttribute))]
public class Buff : Unit
{
    /// <summary>
    /// Set from outside and passed back unchanged, with the buff ID, through finishEvent.
    /// </summary>
    [HideInInspector]
    public int index;
    [HideInInspector]
    public BuffAttribute attribute;
    private GameObject buffEffect;
    private GameObject buffPersistEffect;
    private Hero master;
    /// <summary>
    /// Reading of the hero's time manager clock at activation; chargeBuff subtracts it from the
    /// current reading to get the elapsed time.
    /// </summary>
    private float bornTime;
    /// <summary>
    /// Total lifetime in seconds counted from bornTime; each chargeBuff call extends it.
    /// </summary>
    private float totalPersistTime;
    private Skill attackSkill;
    private SkillEffect attackSkillEffect;

    /// <summary>
    /// Remaining absorb amount: set from the attribute on activation, raised by chargeBuff and
    /// lowered by consumeBuff.
    /// </summary>
    public float consumableValue;

    /// <summary>
    /// Effect components added in activeBuff; finishBuff stops and destroys each one.
    /// </summary>
    private List<BuffEffectEntity> entities;

    /// <summary>
    /// Raised by finishBuff with the buff ID and index, before any cleanup runs.
    /// </summary>
    public event EventWithTwoArgs<int, int> finishEvent;

    public void initBuff(int pBuffID, Hero pMaster, Skill pSkill, SkillEffect pSkillEffect)
    {
        // Must run before activeBuff, which reads attribute, master and the stored skill fields.
        attribute = GetComponent<BuffAttribute>();
        attribute.loadFromBuffMetadata(BuffDataStore.getDataByBuffID(pBuffID));

        master = pMaster;
        // Registers this buff's object with the hero's time manager, whose clock activeBuff and
        // chargeBuff read.
        master.timeManager.addControlledObject(gameObject);

        // A null argument leaves the matching skill field as it was rather than clearing it.
        if (pSkill != null)
        {
            attackSkill = pSkill;
        }
        if (pSkillEffect != null)
        {
            attackSkillEffect = pSkillEffect;
        }
    }

    public void activeBuff()
    {
        bornTime = master.timeManager.existingTime;
        totalPersistTime = attribute.persistTime;

        // Effect prefabs are parented to the hero's buff container with a reset local transform so
        // they follow the hero. They are not children of this buff's object, so finishBuff
        // destroys them explicitly.
        if (attribute.buffPrefab != null)
        {
            buffEffect = (GameObject)GameObject.Instantiate(attribute.buffPrefab, master.transform.position, Quaternion.identity);
            Singleton<SkillManager>.Instance.addControlledObject(buffEffect);
            buffEffect.transform.parent = master.buffContainer;
            buffEffect.transform.localPosition = Vector3.zero;
            buffEffect.transform.localRotation = Quaternion.identity;
            buffEffect.transform.localScale = Vector3.one;
        }
        if (attribute.persistPrefab != null)
        {
            buffPersistEffect = (GameObject)GameObject.Instantiate(attribute.persistPrefab, master.transform.position, Quaternion.identity);
            Singleton<SkillManager>.Instance.addControlledObject(buffPersistEffect);
            buffPersistEffect.transform.parent = master.buffContainer;
            buffPersistEffect.transform.localPosition = Vector3.zero;
            buffPersistEffect.transform.localRotation = Quaternion.identity;
            buffPersistEffect.transform.localScale = Vector3.one;
        }

        entities = new List<BuffEffectEntity>();
        foreach (BuffEffect effect in attribute.buffEffects)
        {
            // The component is added by name, so each effect type name must match a class named
            // BuffEffectEntity_ followed by that name, such as BuffEffectEntity_FixDamage.
            BuffEffectEntity tEntity = (BuffEffectEntity)this.gameObject.AddComponent("BuffEffectEntity_" + effect.effectType);
            tEntity.startEffect(master, attackSkill, effect);
            entities.Add(tEntity);
        }

        consumableValue = attribute.consumableValue;

        foreach (HeroImmunitySignType sign in attribute.openedImmunitySigns)
        {
            master.signManager.addImmunitySign(sign);
        }
        foreach (HeroControlledSignType sign in attribute.openedControlledSigns)
        {
            // Controlled signs also receive the stored skill and skill effect; immunity signs take
            // only the sign type.
            master.signManager.addControlledSign(sign, attackSkill, attackSkillEffect);
        }

        // Expiry timer; chargeBuff cancels it and restarts it with the time remaining.
        TimedDelayCall.startCalling(gameObject, attribute.persistTime, finishBuff);
    }

    public void chargeBuff(int pValue, float pTime)
    {
        // The old timer is cancelled first so the buff does not expire at its original time.
        TimedDelayCall.stopCalling(gameObject, finishBuff);

        consumableValue += pValue;
        // The absorb value stays between 0 and nestificationLimit, so 40 plus 30 with a limit of
        // 50 becomes 50.
        consumableValue = Mathf.Clamp(consumableValue, 0, attribute.nestificationLimit);

        // Example: lifetime 10, activated at 0 and charged at 4 with pTime 5, leaves 6 seconds and
        // a new total of 15. The timer is set to 11, so expiry still falls 15 seconds after
        // activation.
        float tLeave = totalPersistTime - (master.timeManager.existingTime - bornTime);
        totalPersistTime += pTime;
        TimedDelayCall.startCalling(gameObject, tLeave + pTime, finishBuff);
    }

    public float consumeBuff(float pDamage)
    {
        // The floating text shows the smaller of the damage and the absorb value as the amount
        // absorbed.
        if(consumableValue > pDamage)
        {
            master.jumpWords(string.Format(Localization.Get("AbsorbDamage"), (int)pDamage), ColorType.Yellow);
        }
        else
        {
            master.jumpWords(string.Format(Localization.Get("AbsorbDamage"), (int)consumableValue), ColorType.Yellow);
        }

        // Example: an absorb value of 30 against 50 damage leaves -20, so the buff finishes and 20
        // passes through. Against 20 damage it leaves 10 and returns 0. Exactly 30 damage also
        // finishes the buff and returns 0.
        float tabc = consumableValue - pDamage;

        consumableValue -= pDamage;

        if (tabc <= 0)
        {
            finishBuff();

            return Mathf.Abs(tabc);
        }

        return 0;
    }

    public void finishBuff()
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a late
        // call after destruction does nothing.
        if(this == null)
        {
            return;
        }

        // Cancels the expiry timer when finishing is reached through consumeBuff or a direct call.
        TimedDelayCall.stopCalling(gameObject, finishBuff);

        if (finishEvent != null)
        {
            finishEvent(attribute.buffID, index);
        }

        foreach (BuffEffectEntity entity in entities)
        {
            entity.stopEffect();
            Destroy(entity);
        }
        entities.Clear();

        foreach (HeroImmunitySignType sign in attribute.openedImmunitySigns)
        {
            master.signManager.removeImmunitySign(sign);
        }
        foreach (HeroControlledSignType sign in attribute.openedControlledSigns)
        {
            master.signManager.removeControlledSign(sign);
        }

        // The destroy effect is parented to the SkillManager and placed at the buff container, so
        // it is not removed along with this buff's object.
        if (attribute.destroyPrefab != null)
        {
            GameObject tDestroyEffect = (GameObject)GameObject.Instantiate(attribute.destroyPrefab, master.transform.position, Quaternion.identity);
            Singleton<SkillManager>.Instance.addControlledObject(tDestroyEffect);
            tDestroyEffect.transform.parent = Singleton<SkillManager>.Instance.transform;
            tDestroyEffect.transform.position = master.buffContainer.position;
            tDestroyEffect.transform.localRotation = Quaternion.identity;
            tDestroyEffect.transform.localScale = Vector3.one;
        }

        if (buffEffect != null)
        {
            Destroy(buffEffect);
        }
        if (buffPersistEffect != null)
        {
            Destroy(buffPersistEffect);
        }

        Destroy(gameObject);
    }
}
