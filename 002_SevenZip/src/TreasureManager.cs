/*
 * Spawns coin and chest treasures under this object, relays their clicks as coin or chest events,
 * and hands out drop data from two lists supplied by the caller. fillNormalDrops and fillBossDrops
 * must be called before the getters return anything, and each getter removes what it returns, so a
 * drop is given out once. clearTreasure destroys the spawned treasures, empties both lists and
 * resets the last-round flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TreasureManager : Singleton<TreasureManager>
{
    /// <summary>
    /// Held by reference, so the getters and clearTreasure also empty the caller's list.
    /// </summary>
    private List<ResourceData> normalDrops;
    private List<ResourceData> bossDrops;

    public event EventWithOneArg<int> collectCoinEvent;
    public event EventWithOneArg<int> collectChestEvent;

    private bool m_isLastRound;

    public Treasure createTreasure(TreasureType pTreasureType)
    {
        // load object
        GameObject obj = null;
        // Only Coin and Chest are handled; coins are instantiated fresh, while chests come from
        // the preload pool when it returns one, with a fresh instance as fallback.
        if (pTreasureType == TreasureType.Coin)
        {
            obj = (GameObject)Instantiate(Resources.Load("GameUnits/Treasures/Coin"), transform.position, Quaternion.identity);
        }
        else if (pTreasureType == TreasureType.Chest)
        {
            Transform item = Singleton<PreloadManager>.Instance.spawnOne("GameUnits/Treasures/Chest");
            if (item == null)
            {
                obj = (GameObject)Instantiate(Resources.Load("GameUnits/Treasures/Chest"), transform.position, Quaternion.identity);
            }
            else
            {
                obj = item.gameObject;
            }
        }
        
        obj.transform.parent = transform;

        Treasure treasure = obj.GetComponent<Treasure>();
        // Clicks on the treasure come back through collectTreasure.
        treasure.clickTreasureEvent += collectTreasure;

        // return
        return treasure;
    }

    public void collectAll()
    {
        foreach (Treasure treasure in GetComponentsInChildren<Treasure>())
        {
            // Calls collect on each child treasure, coins and chests alike.
            treasure.collect();
        }
    }

    public void clearTreasure()
    {
        foreach (Transform t in GetComponentsInChildren<Transform>())
        {
            if (t != transform)
            {
                Destroy(t.gameObject);
            }
        }

        // The drop lists stay null until filled, so a missing list is skipped.
        if (!object.ReferenceEquals(normalDrops, null))
        {
            normalDrops.Clear();
        }
        if (!object.ReferenceEquals(bossDrops, null))
        {
            bossDrops.Clear();
        }
        isLastRound = false;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    private void collectTreasure(int pType, int pCount)
    {
        // Any type other than Coin is reported as a chest.
        if (pType == (int)(TreasureType.Coin))
        {
            if (collectCoinEvent != null)
            {
                collectCoinEvent(pCount);
            }
        }
        else
        {
            if (collectChestEvent != null)
            {
                collectChestEvent(pCount);
            }
        }
    }

    public bool isLastRound
    {
        get
        {
            return m_isLastRound;
        }
        set
        {
            m_isLastRound = value;
        }
    }

    public void fillNormalDrops(List<ResourceData> pDrops)
    {
        normalDrops = pDrops;
    }

    public void fillBossDrops(List<ResourceData> pDrops)
    {
        bossDrops = pDrops;
    }

    public ResourceData getOneNormal(float pChance)
    {
        if (object.ReferenceEquals(normalDrops, null) || normalDrops.Count <= 0)
        {
            return null;
        }

        // One roll decides the drop; on success the front item is removed and returned, otherwise
        // nothing is consumed.
        bool dropObject = UsefulMath.guessWithChance(pChance);
        if (dropObject)
        {
            ResourceData tmp = normalDrops[0];
            normalDrops.RemoveAt(0);
            return tmp;
        }
        return null;
    }

    public List<ResourceData> getRandomNormal(int pFrom, int pTo, float pChance)
    {
        // init
        List<ResourceData> result = new List<ResourceData>();
        if (object.ReferenceEquals(normalDrops, null) || normalDrops.Count <= 0)
        {
            return result;
        }

        int count = 0;
        // When pTo is not above pFrom, pTo itself is the attempt count; otherwise the count runs
        // from pFrom to pTo minus one: for pFrom 2 and pTo 5, a roll of 0 to 9999 mod 3 gives 0 to
        // 2, plus 2 gives 2 to 4.
        if (pTo <= pFrom)
        {
            count = pTo;
        }
        else
        {
            count = UnityEngine.Random.Range(0, 10000) % (pTo - pFrom) + pFrom;
        }

        // Each attempt rolls pChance separately, so the result can hold fewer items than count,
        // and never more than remain in the list.
        for (int i = 0 ; i < count ; ++i)
        {
            ResourceData one = getOneNormal(pChance);
            if (!object.ReferenceEquals(one, null))
            {
                result.Add(one);
            }
        }

        return result;
    }

    public List<ResourceData> getAllNormal()
    {
        // init
        List<ResourceData> result = new List<ResourceData>();
        if (object.ReferenceEquals(normalDrops, null) || normalDrops.Count <= 0)
        {
            return result;
        }

        // Copies every drop, then clears the stored list, which stays assigned but empty.
        foreach (ResourceData one in normalDrops)
        {
            result.Add(one);
        }
        normalDrops.Clear();

        return result;
    }

    public List<ResourceData> getAllBoss()
    {
        // init
        List<ResourceData> result = new List<ResourceData>();
        if (object.ReferenceEquals(bossDrops, null) || bossDrops.Count <= 0)
        {
            return result;
        }

        foreach (ResourceData one in bossDrops)
        {
            result.Add(one);
        }
        bossDrops.Clear();

        return result;
    }
}
