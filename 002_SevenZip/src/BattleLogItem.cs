/*
 * Fills one battle log row: two name labels, pStar shown stars, and the first pFakeStar of them
 * dimmed to 0.6 alpha, so pFakeStar must not exceed the star count.
 */
using UnityEngine;

public class BattleLogItem : MonoNotifier {
    public UILabel          friendName;
    public UILabel          enemyName;
    public StarSignView     starSign;

    public void initBattleLogItem(string pFriend, string pEnemy, int pStar, int pFakeStar) {
        friendName.text = pFriend;
        enemyName.text = pEnemy;
        starSign.setStarNumber(pStar);
        for (int i = 0; i < pFakeStar; i++) {
            starSign.stars[i].alpha = 0.6f;
        }
    }
}
