/*
 * Base for a hero's pre-cast movement for one skill. initSkillMoveLogic must run first; it stores
 * the hero and skill and records the starting position. activeLogic stores the callback that fires
 * the skill, which subclasses invoke as they move. loopLogic sets needLoop, which subclasses read,
 * and getNextAction walks the skill's after-move actions in a cycle.
 */
using UnityEngine;

/// <summary>
/// 英雄释放技能之前的运动逻辑
/// 每个英雄拥有 n 个 SkillMoveLogic
/// n = 英雄拥有的最大技能个数 当英雄发动技能的时候 获取与技能ID相等的 SkillMoveLogic 去驱动技能成功之前的行为
/// </summary>
public class SkillMoveLogic : MonoBehaviour 
{
    //运动目标
    public Hero moveTarget;
    public Vector3 movePosition;

    protected Hero master;

    protected Skill skillMaster;

    protected Vector3 originalPosition;

    //完成动作后 需要启动的事件
    protected EventWithNoArgs mainActiveLogic;

    //用于持续攻击 达成之后 需要再启动
    protected bool needLoop;

    //下一次行进后 做操作的指针
    private int currentActionIndex = 0;

    public void initSkillMoveLogic(Hero pMaster, Skill pSkillMaster)
    {
        master = pMaster;
        skillMaster = pSkillMaster;

        originalPosition = master.transform.position;
    }

    //循环逻辑  不会移动角色
    public void loopLogic()
    {
        needLoop = true;
    }

    //按设计启动逻辑 由子类实现移动角色
    public virtual void activeLogic(EventWithNoArgs pMainActiveLogic)
    {
        mainActiveLogic = pMainActiveLogic;
    }

    //用于角色释放技能被打断之后 取消角色移动逻辑
    public virtual void repealLogic()
    {

    }
    protected ActionAfterMove getNextAction()
    {
        // An empty action list yields null, and the index is never used.
        if (skillMaster.attribute.animation_ActionAfterMove.Length <= 0)
        {
            return null;
        }
        // The index wraps, so with three actions successive calls return 0, 1, 2, 0 and so on.
        ActionAfterMove action = skillMaster.attribute.animation_ActionAfterMove[currentActionIndex];
        currentActionIndex++;
        if (currentActionIndex >= skillMaster.attribute.animation_ActionAfterMove.Length)
        {
            currentActionIndex = 0;
        }
        return action;
    }
}
