/*
 * Shows one guild garrison slot. PlayerGarrisonConfig flattens a GuildGarrison into display
 * fields, and initPlayerGarrison puts the player name in either the friend or the enemy label. A
 * tap raises tapEvent with the player ID.
 */
using UnityEngine;

public class PlayerGarrisonConfig {
    public bool         isFriend;
    public bool         isUnderAttack;
    public int          beatenStar;
    public long         playerID;
    public string       playerName;
    public string       playerAvatar;
    public int          playerLevel;
    public int          battlePoint;

    /// <summary>
    /// beatenStar is 3 minus the stars the garrison has left. For example, leftStar 1 gives 2
    /// beaten stars shown on the star view.
    /// </summary>
    public static PlayerGarrisonConfig configPlayerGarrison(GuildGarrison pGarrison, bool pIsFriend, bool pUnderAttack) {
        return new PlayerGarrisonConfig {
            isFriend = pIsFriend,
            isUnderAttack = pUnderAttack,
            beatenStar = 3 - pGarrison.leftStar,
            playerID = pGarrison.player.playerID,
            playerName = pGarrison.player.playerName,
            playerAvatar = pGarrison.player.playerAvatar,
            playerLevel = pGarrison.player.playerLevel,
            battlePoint = pGarrison.player.battlePoint
        };
    }
}

public class PlayerGarrison : MonoNotifier {
    private PlayerGarrisonConfig            config;

    public UITexture                        texIcon;

    public UILabel                          labelFriend;
    public UILabel                          labelEnemy;

    public UILabel                          labelLevel;

    public StarSignView                     starView;

    public GameObject                       underAttackSign;

    /// <summary>
    /// Raised by tapGarrison with the stored player ID. Nothing happens if no one has subscribed.
    /// </summary>
    public event EventWithOneArg<long>       tapEvent;

    //PUBLIC METHOD
    public void initPlayerGarrison(PlayerGarrisonConfig pConfig) {
        config = pConfig;

        texIcon.mainTexture = ResourceLoader.loadHeroIcon(config.playerAvatar);

        // Exactly one of the two labels gets the name, and the other is cleared, so the friend or
        // enemy styling follows isFriend.
        labelFriend.text = config.isFriend ? config.playerName : string.Empty;
        labelEnemy.text = config.isFriend ? string.Empty : config.playerName;

        labelLevel.text = config.playerLevel.ToString();

        starView.setStarNumber(config.beatenStar);

        underAttackSign.SetActive(config.isUnderAttack);
    }

    public void tapGarrison() {
        if (tapEvent != null) {
            tapEvent(config.playerID);
        }
    }
}
