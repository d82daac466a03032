/*
 * Collects treasure configs for a hero and, when dropping, spawns each one at the hero. Each
 * treasure is then tweened over half a second to a point around the hero at the stored radius.
 * initTreasureKeeper must run first because it creates the list.
 */
using UnityEngine;
using System.Collections.Generic;


public class HeroTreasureManager : MonoBehaviour {
    [HideInInspector]
    public Hero hero;

    private int maxItemNumber;
    private float radius;
    private List<Vector3> dropPositions;

    private List<TreasureConfig> treasures;

    public void initTreasureKeeper(Hero pHero, int pMaxNumber, float pRadius) {
        hero = pHero;
        maxItemNumber = pMaxNumber;
        radius = pRadius;

        treasures = new List<TreasureConfig>();
    }

    public void addTreasure(TreasureConfig pTreasureConfig) {
        treasures.Add(pTreasureConfig);
    }

    public void dropTreasures() {
        // At least 8 points are requested: 3 treasures use the first 3 of 8 points, while 12
        // treasures get 12 points.
        dropPositions = hero.getSurroundPoints(Mathf.Clamp(treasures.Count, 8, int.MaxValue), radius);
        for (int i = 0; i < treasures.Count; i++) {
            Treasure t = Singleton<TreasureManager>.Instance.createTreasure(treasures[i].type);
            // A failed creation is skipped, but its index is still used up, so positions stay
            // matched to list order.
            if (t != null) {
                t.transform.position = hero.transform.position;
                iTween.MoveTo(t.gameObject, dropPositions[i], 0.5f);
                t.initTreasureEntity(treasures[i]);
            }
        }
    }
}
