/*
 * Carries out a hero's death. An enemy hero drops treasure chosen by round and by how many of its
 * group are alive. On the first executeState its HP is drained, effects are notified, the hero is
 * cleared, the die action plays and death is announced. hideBody is scheduled with a 5 delay and
 * is cancelled if the state is left first.
 */
using System.Collections.Generic;

public class HeroState_Dead : BaseState<Hero>
{
    /// <summary>
    /// Kept so the parameterless dropTreasures and hideBody can reach the hero.
    /// </summary>
    private Hero master;
    private bool hasReady;

    public override void enterState(Hero pStateEnt)
    {
        hasReady = false;
        master = pStateEnt;

        dropTreasures();

        TimedDelayCall.startCalling(this.gameObject, 5f, hideBody);

        hasReady = true;
    }

    public override void executeState(Hero pStateEnt)
    {
        if (hasReady)
        {
            hasReady = false;

            // Subtracts the full maxHp rather than the current HP.
            master.changeHP(-pStateEnt.property.maxHp, false);
            master.notifyEffect();
            master.clear();
            master.actionManager.die();
            master.notifyDie();
        }
    }

    public override void exitState(Hero pStateEnt)
    {
        TimedDelayCall.stopCalling(this.gameObject, hideBody);
    }

    void dropTreasures()
    {
        // Only heroes of the Enemy group drop treasure.
        if (master.myGroup != HeroGroup.Enemy)
        {
            return;
        }

        List<ResourceData> datas = new List<ResourceData>();
        if (Singleton<TreasureManager>.Instance.isLastRound)
        {
            // On the last round: 1 alive gives all normal treasure, 0 alive gives all boss plus
            // all normal, and any other count gives getRandomNormal(1, 3, 0.8). Other rounds use
            // getRandomNormal(1, 3, 0.5).
            int aliveNum = Singleton<HeroManager>.Instance.getAliveHeroesByGroup(master.myGroup).Count;
            if (aliveNum == 1)
            {
                datas.AddRange(Singleton<TreasureManager>.Instance.getAllNormal());
            }
            else if (aliveNum == 0)
            {
                datas.AddRange(Singleton<TreasureManager>.Instance.getAllBoss());
                datas.AddRange(Singleton<TreasureManager>.Instance.getAllNormal());
            }
            else
            {
                datas.AddRange(Singleton<TreasureManager>.Instance.getRandomNormal(1, 3, 0.8f));
            }
        }
        else
        {
            datas = Singleton<TreasureManager>.Instance.getRandomNormal(1, 3, 0.5f);
        }

        // A null or empty list returns before anything is added or dropped.
        if (datas == null || datas.Count == 0)
        {
            return;
        }

        foreach (var data in datas)
        {
            master.treasureManager.addTreasure(TreasureConfig.configWithResourceData(data));
        }

        // Drops everything added above in one call.
        master.treasureManager.dropTreasures();
    }

    void hideBody()
    {
        master.gameObject.SetActive(false);
    }
}
