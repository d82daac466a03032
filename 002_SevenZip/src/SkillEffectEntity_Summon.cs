/*
 * Summons monsters of the ID in effectValue into the caster's group. Their placement depends on
 * summonType: the chosen target or point, random or spread points around the caster, or random
 * slots behind the group. addSummonedHero builds each hero from monster metadata, sets it to auto,
 * links it to the caster and plays the effect prefab where it stands.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillEffectEntity_Summon : SkillEffectEntity 
{
    private int summoneMonsterID;

    protected override void activeLogic()
    {
        base.activeLogic();

        switch (effect.summonType)
        {
            // Every summon stands on the same point: the chosen target hero, the chosen position,
            // or zero if the chosen target is gone.
            case SkillSummonType.CertainPosition:
                
                Vector3 correctPosition = Vector3.zero;
                if (attackSkill.attribute.targetChooseType == TargetChooseType.Target)
                {
                    Hero choosedTarget = attackSkill.choosedTarget;
                    if (choosedTarget != null)
                    {
                        correctPosition = choosedTarget.transform.position;
                    }
                }
                else if (attackSkill.attribute.targetChooseType == TargetChooseType.Position)
                {
                    correctPosition = attackSkill.choosedPosition;
                }

                for(int i = 0 ; i < effect.summonCount; i++)
                {
                    addSummonedHero(correctPosition);
                }
                break;
            case SkillSummonType.AreaRandom:
                //得到法师周围的点
                // Summons stand on a ring of the near distance around the caster.
                List<Vector3> points = attackerHero.getSurroundPoints(16, HeroManager.MAX_NEAR_DISTANCE);
                // Points are removed once used, so no two summons share one; int Random.Range
                // excludes its upper bound, so the first pick from 16 points lies in 0..14.
                for (int i = 0; i < effect.summonCount;i++ )
                {
                    int index = UnityEngine.Random.Range(0, points.Count - 1);
                    Vector3 pos = points[index];
                    points.RemoveAt(index);
                    addSummonedHero(pos);
                }
                break;
            // One summon per returned point; the caster is asked for summonCount points at the
            // near distance.
            case SkillSummonType.AreaAverage:
                //得到法师周围的点
                List<Vector3> points1 = attackerHero.getSurroundPoints(effect.summonCount, HeroManager.MAX_NEAR_DISTANCE);
                foreach (Vector3 pos in points1)
                {
                    addSummonedHero(pos);
                }
                break;
            case SkillSummonType.BackPosition:
                // Seven offsets across the width. Each pick removes its offset (again with an
                // exclusive upper bound), so summons never share a slot.
                List<float> lists = new List<float>() { -3.5f, -2.5f, -1.5f, 0, 1.5f, 2.5f, 3.5f };
                for (int i = 0; i < effect.summonCount; i++)
                {
                    int index = UnityEngine.Random.Range(0, lists.Count - 1);
                    float point = lists[index];
                    lists.RemoveAt(index);

                    // The base point is the group's back, moved 10 world-front units further back:
                    // subtracted for Friend, added for the other group.
                    Vector3 back = attackerHero.myGroup == HeroGroup.Friend ? HeroManager.Instance.getBackOfGroup(attackerHero.myGroup) - GameStateManager.Instance.getWorldFront() * 10 :
                        HeroManager.Instance.getBackOfGroup(attackerHero.myGroup) + GameStateManager.Instance.getWorldFront() * 10;
                    // Shifted sideways along world right by the picked offset; e.g. -1.5 puts it
                    // 1.5 units the other way.
                    Vector3 pos = back + GameStateManager.Instance.getWorldRight() * point;
                    addSummonedHero(pos);
                }
                break;
        }
    }

    private void addSummonedHero(Vector3 pPosition)
    {
        // Overwritten with effectValue on every summon.
        summoneMonsterID = effect.effectValue;
        MonsterMetadata monster = MonsterDataStore.getDataByID(summoneMonsterID);
        HeroMetadata hero = HeroDataStore.getDataByHeroID(monster.heroID);
        // Created in the caster's group with the model of avatar index 0.
        Hero summonHero = HeroManager.Instance.createHero(attackerHero.myGroup, HeroDataStore.getModelIdOfAvatarIndex(hero, 0));
        summonHero.transform.rotation = HeroManager.Instance.getHeroRotationOfGroup(summonHero.myGroup);
        summonHero.transform.position = pPosition;
        summonHero.setAuto(true);
        summonHero.isSummoned = true;
        summonHero.summoner = attackerHero;
        summonHero.configHero(HeroPropertyConfig.configFromMonster(monster), false);
        summonHero.stateManager.changeState(HeroStateType.Summoned);
        //取得在怪物出生前的特效
        if (effect.effectPrefab != null)
        {
            GameObject effectInstance = Instantiate(effect.effectPrefab,summonHero.transform.position,Quaternion.identity) as GameObject;
            SkillManager.Instance.addControlledObject(effectInstance, false);
            // Parented under SkillManager rather than the summon, so the effect stays where it
            // spawned.
            effectInstance.transform.parent = SkillManager.Instance.transform;
        }

        // Registers the summon with the caster, which is also stored as its summoner.
        attackerHero.addSummonedHero(summonHero);
    }
}
