/*
 * Creates skills and runes under one game object, keeps the timed components of their child
 * objects in a single time group, and applies skill effects to heroes. Awake must run before
 * addControlledObject, since each timed component is linked to the controller it creates, and
 * pause and resume act on the list that addControlledObject fills. addSkillEffect filters a hit
 * through immunity, dodge and battle state, then hands each remaining sufferer effect to
 * attachEffect, which adds an effect component to the skill object. removeSkills and clearSkills
 * destroy every child and empty both lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillManager : Singleton<SkillManager>
{
    private SWP_TimeGroupController timeController;

    /// <summary>
    /// Skills made by createSkill and createRune; removeSkills destroys them and empties the list.
    /// </summary>
    private List<Skill> skills = new List<Skill>();

	/// <summary>
	/// Timed components added by addControlledObject, passed as a whole to the controller on pause
	/// or resume.
	/// </summary>
	private List<SWP_InternalTimedGameObject> timedObjects = new List<SWP_InternalTimedGameObject>();

    /// <summary>
    /// Pause state; a newly controlled object starts paused only when this is false and
    /// HeroManager.hasShower returns false.
    /// </summary>
    public bool isRunning = true;

    private void Awake()
    {
        timeController = gameObject.AddComponent<SWP_TimeGroupController>();
        timeController.GroupID = 3000;
    }

    public void addControlledObject(GameObject pObj, bool pIsITween=false)
    {
        SWP_InternalTimedGameObject timeObj = null;

        // GetComponentsInChildren includes pObj itself, so the root and each descendant get their
        // own timed component.
        foreach (Transform t in pObj.GetComponentsInChildren<Transform>())
        {
            if (pIsITween)
            {
                timeObj = t.gameObject.AddComponent<SWP_TimediTween>();
            }
            else
            {
                timeObj = t.gameObject.AddComponent<SWP_TimedGameObject>();
            }

            // Both the group ID and the controller reference are set, binding the component to
            // this manager's group.
            timeObj.ControllerGroupID = timeController.GroupID;
            timeObj.TimeGroupController = timeController;

            // A new object matches the current state: it resumes if hasShower is true or skills
            // are running, otherwise it starts paused like the objects already paused by
            // pauseAllSkill.
            if (Singleton<HeroManager>.Instance.hasShower())
            {
                timeObj.setResume();
            }
            else if (isRunning)
            {
                timeObj.setResume();
            }
            else
            {
                timeObj.setPause();
            }

            timedObjects.Add(timeObj);
        }
    }

    public void resumeAllSkill()
    {
        isRunning = true;

        timeController.resumeList(timedObjects);
    }

    public void pauseAllSkill()
    {
        isRunning = false;

        timeController.pauseList(timedObjects);
    }

    public Skill createSkill(int pSkillID, int pHeroModelID)
    {
		// load skill
		SkillPrototypeMetadata data = SkillPrototypeDataStore.getDataByID(pSkillID);
        // An unknown ID is logged and yields null, so callers must check the result.
        if (data == null)
        {
            Debug.Log("Skill prototype ID :: " + pSkillID + " doesn't exsist!!!!!");
            return null;
        }

		Skill skill = ResourceLoader.loadSkill(data.skillPathID, 
                        pHeroModelID);
		if (skill == null)
		{
			Debug.Log("Skill prefab :: " 
                + pSkillID 
                + " name :: " 
                + SkillPrototypeDataStore.getDataByID(pSkillID).skillName 
                + " doesn't exsist!!!!!");
			return null;
		}
        
        // Tracking and parenting the skill lets removeSkills find and destroy it later.
        skills.Add(skill);
        skill.transform.parent = transform;
            
		// return
		return skill;
    }

    public Skill createRune(int pSkillID)
    {
        // load skill
        SkillPrototypeMetadata data = SkillPrototypeDataStore.getDataByID(pSkillID);
        if (data == null)
        {
            Debug.Log("Skill prototype ID :: " + pSkillID + " doesn't exsist!!!!!");
            return null;
        }

        Skill skill = ResourceLoader.loadRune(data.skillPathID);
        if (skill == null)
        {
            Debug.Log("Skill prefab :: "
                + pSkillID
                + " name :: "
                + SkillPrototypeDataStore.getDataByID(pSkillID).skillName
                + " doesn't exsist!!!!!");
            return null;
        }

        skills.Add(skill);
        skill.transform.parent = transform;

        // return
        return skill;
    }

	public void removeSkills()
	{
		// Resets to running, so objects added after the clear do not start paused.
		isRunning = true;

		foreach (Skill skill in skills)
        {
            if (skill != null)
            {
                Destroy(skill.gameObject);
            }
		}

		// Sweeps every remaining child except this object itself, including objects never
		// registered in skills.
		foreach (Transform t in GetComponentsInChildren<Transform>())
        {
            if (t != transform)
		    {
			    Destroy(t.gameObject);
			}
		}

		skills.Clear();
        timedObjects.Clear();
	}

    /// <summary>
    /// Does what removeSkills does, then unloads unreferenced assets and forces a garbage
    /// collection.
    /// </summary>
    public void clearSkills()
    {
        removeSkills();

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

	public void addSkillEffect(Hero pTarget, Skill pSkill)
	{
        // An immune target gets nothing: no dodge roll, no Bingo trigger and no effects.
        if (pTarget.signManager.isSkillImmune(pSkill.attribute.skillType))
        {
            return;
        }

        if (pSkill.attribute.skillType == SkillType.PhysicalDamage)
        {
            // The dodge percentage comes from the target's Dodge value and the level gap; dividing
            // by 100 turns, for example, 25 into a 0.25 chance. A dodge ends the hit before any
            // trigger or effect.
            float dodgeRate = Formulas.calculatePhysicalDodge(pTarget.property.getProperty(HeroAttributeType.Dodge), Formulas.calculateLevelDelta(pSkill.master.property.heroLevel, pTarget.property.heroLevel));
            if (UsefulMath.guessWithChance(dodgeRate / 100.0f))
            {
                pTarget.jumpWords(Localization.Get("Skill_Dodge"), ColorType.Blue);
                return;
            }
        }

		// trigger bingo skill
		if (pSkill.master.myGroup != pTarget.myGroup)
        {
            // Only a hit on a hero of another group triggers the attacker's Bingo skills, and this
            // happens before effects are attached.
            pSkill.master.skillManager.triggerSkill(SkillTriggerType.Bingo, pTarget);
		}

		// add skill effect
        foreach (SkillEffect effect in pSkill.attribute.effects) 
		{
            // Outside battle the target receives only Rebirth and Summon effects; every other type
            // is skipped.
            if (effect.type != SkillEffectType.Rebirth 
                && effect.type != SkillEffectType.Summon 
                && !pTarget.isInBattle())
            {
                continue;
            }

            // Effects aimed at anything other than the sufferer are not applied here.
            if (effect.effectTarget == SkillEffectTarget.sufferer)
            {
                attachEffect(pTarget, pSkill, effect);
            }
		}
	}

    public void attachEffect(Hero pHero, Skill pSkill, SkillEffect pEffect)
    {
        // check active value
        if (pEffect.activeType == SkillEffectActiveType.Chance)
        {
            // For Chance effects activeValue is a percentage, so 40 becomes a 0.4 chance; a failed
            // roll shows the miss text only for sufferer effects.
            if (!UsefulMath.guessWithChance(pEffect.activeValue / 100.0f))
            {
                if (pEffect.effectTarget == SkillEffectTarget.sufferer)
                {
                    pHero.jumpWords(Localization.Get("Skill_Miss"), ColorType.Blue);
                }
                return;
            }
        }
        else if (pEffect.activeType == SkillEffectActiveType.HoldBuff)
        {
            // For HoldBuff, activeValue is the ID of a buff the hero must already hold.
            if (!pHero.buffManager.hasBuff(pEffect.activeValue))
            {
                return;
            }
        }
        else if (pEffect.activeType == SkillEffectActiveType.HoldBuffType)
        {
            if (!pHero.buffManager.hasBuffOfType(pEffect.buffType))
            {
                return;
            }
        }

        // add effect
        SkillEffectEntity skillEffect = (SkillEffectEntity)pSkill.gameObject.AddComponent("SkillEffectEntity_" + pEffect.type);
        // The component type is found by name, "SkillEffectEntity_" plus the effect type, and is
        // added to the skill object rather than the hero. notifyEffect is subscribed before
        // activeEffect runs, so a finish raised during activation still reaches the hero.
        skillEffect.finishEvent += pHero.notifyEffect;
        skillEffect.activeEffect(pHero, pSkill, pEffect);
    }
}
