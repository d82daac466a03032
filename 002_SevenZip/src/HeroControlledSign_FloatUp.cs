/*
 * Lifts the hero's model 3 units over 0.4 seconds. After that delay it brings the model back to
 * height 0 over another 0.4 seconds and sets the Stop state again. enterSign stores the hero for
 * these timed callbacks. exitSign cancels both pending callbacks, stops any tween and snaps the
 * model's local position back to zero.
 */
using UnityEngine;

public class HeroControlledSign_FloatUp : HeroControlledSign
{
    private Hero master;

    public HeroControlledSign_FloatUp()
        : base()
    {

    }

    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        pMaster.stateManager.changeState(HeroStateType.Stop);
        // Idle is skipped under Frozen or Petrified so that their pose is kept.
        if (!pMaster.signManager.hasControlledSign(HeroControlledSignType.Frozen) && !pMaster.signManager.hasControlledSign(HeroControlledSignType.Petrified))
        {
            pMaster.actionManager.stand();
        }

        iTween.MoveTo(pMaster.animationCom.gameObject, iTween.Hash("position", pMaster.animationCom.transform.position + new Vector3(0, 3, 0), "time", 0.4f, "easetype", iTween.EaseType.easeOutSine));

        master = pMaster;

        TimedDelayCall.startCalling(gameObject, 0.4f, recover);
    }

    public override void exitSign(Hero pMaster)
    {
        TimedDelayCall.stopCalling(gameObject, recover);
        TimedDelayCall.stopCalling(gameObject, resetState);

        iTween.Stop(pMaster.animationCom.gameObject);
        pMaster.animationCom.transform.localPosition = Vector3.zero;
    }

    private void recover()
    {
        iTween.MoveTo(master.animationCom.gameObject, iTween.Hash("position", new Vector3(master.animationCom.transform.position.x, 0.0f, master.animationCom.transform.position.z), "time", 0.4f, "easetype", iTween.EaseType.easeInSine));

        TimedDelayCall.startCalling(gameObject, 0.4f, resetState);
    }

    private void resetState()
    {
        master.stateManager.changeState(HeroStateType.Stop);
    }
}
