/*
 * Shows one fight message with the attacker and target names and icons, marks the loser as dead,
 * and can play a move-and-fade effect before removing itself.
 */
using UnityEngine;

public class RelicPVPMessageItem : MonoBehaviour
{
    public UILabel       AttackName;
    public UITexture     AttackIcon;
    public GameObject    AttackDieFlag;

    public UILabel       TargetName;
    public UITexture     TargetIcon;
    public GameObject    TargetDieFlag;

    public TweenPosition mTweenPos;
    public TweenAlpha    mTweenAlpha;   

    public void InitItem(RelicPVPFightMessage tData)
    {
        // An isWin of exactly 1 marks the target dead; any other value marks the attacker dead.
        bool isWin = tData.isWin == 1 ? true : false;
        AttackDieFlag.SetActive(!isWin);
        TargetDieFlag.SetActive(isWin);

        AttackName.text = tData.attackName;
        AttackIcon.mainTexture = ResourceLoader.loadHeroIcon(tData.attackAvatar);
        TargetName.text = tData.targetName;
        TargetIcon.mainTexture = ResourceLoader.loadHeroIcon(tData.targetAvatar);
    }

    public void PlayJumpEffct()
    {
        mTweenPos.PlayForward();
        mTweenAlpha.PlayForward();
        // The object is destroyed three seconds after this call, whether or not the tweens have
        // finished.
        Destroy(gameObject, 3f);
    }
}
