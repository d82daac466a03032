using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能，拥有技能特效，拥有技能逻辑.
/// 完成对Unit的继承，提供了一个finishEvent
/// </summary>
[RequireComponent( typeof( SkillAttribute ) )]
public class Skill : Unit {
	/// <summary>
	/// The skill animation begin prefab.
	/// 技能准备动作开始特效
	/// </summary>
	public GameObject  animationBeginPrefab;
	/// <summary>
	/// The skill animation ready prefab.
	/// 技能准备动作过程中特效
	/// </summary>
	public GameObject  animationReadyPrefab;
	public GameObject  animationReadyPoint;
	/// <summary>
	/// The skill animation active prefab.
	/// 技能准备动作结束特效
	/// </summary>
	public GameObject  animationActivePrefab;
	/// <summary>
	/// 带有声音的技能动作准备完毕动作资源
	/// </summary>
	public GameObject animationActivePrefab2;
	/// <summary>
	/// The skill animation active attach prefab.
	/// 技能滞留特效
	/// </summary>
	public GameObject  animationActiveAttachPrefab;
	/// <summary>
	/// The skill animation active offset prefab.
	/// 技能滞留特效，带位移
	/// </summary>
	public GameObject  animationActiveOffsetPrefab;
	/// <summary>
	/// if set to <c>true</c> skill active is followed [part play].
	/// 技能滞留特效是否随人物移动
	/// </summary>
	public bool        isOffsetFollowed = false;
	/// <summary>
	/// The skill animation offset.
	/// 技能滞留特效的朝向偏移量
	/// </summary>
	public float       animationOffset  = 0f;
	/// <summary>
	/// The ready line Y offset. It make a ready lineEffect higher or lower.
	/// ready线的Y偏移量
	/// </summary>
	public float       readyLineYOffset;
	/// <summary>
	/// 技能激活特效是否常驻
	/// </summary>
	public bool        autoDestroyActive = false;
	/// <summary>
	/// The skill active delay.
	/// 技能激活过程持续时长
	/// </summary>
	public float       activeDelay;
	/// <summary>
	/// The skill is specialAttack.
	/// 是否是特殊动作
	/// </summary>
	public bool        isSpecialAttack  = false;
	/// <summary>
	/// The skill attribute.
	/// 技能的属性值，类型为SkillAttribute
	/// </summary>
	[HideInInspector]
	public SkillAttribute      attribute;
	/// <summary>
	/// The skill master.
	/// 技能的持有者，类型为Hero
	/// </summary>
	[HideInInspector]
	public Hero                master;
	/// <summary>
	/// preTarget指定目标
	/// </summary>
	[HideInInspector]
	public Hero                preTarget;
	/// <summary>
	/// The skill type of myself.
	/// 技能的类型：主技能，附加技能，怒气技能
	/// </summary>
	[HideInInspector]
	public SkillPositionType   skillPosType;
	/// <summary>
	/// The target chosed return by my algorithm.
	/// 技能选取的目标
	/// </summary>
	[HideInInspector]
	public Hero                choosedTarget;
	/// <summary>
	/// The choosed position returned by my algorithm.
	/// 技能选取的目标位置
	/// </summary>
	[HideInInspector]
	public Vector3             choosedPosition;

	/// <summary>
	/// Whether this skill has been repealed
	/// 技能是否被撤销
	/// </summary>
	private bool                isRepealed  = false;
	/// <summary>
	/// The move logic.
	/// 技能分化出的移动逻辑
	/// </summary>
	private SkillMoveLogic      moveLogic   = null;
	/// <summary>
	/// The animation trigger.
	/// Hero的动作控制触发源
	/// </summary>
	private Transform           sourceTrans = null;
	/// <summary>
	/// Loop number.
	/// 循环次数
	/// </summary>
	private int             loopCount   = 0;
	/// <summary>
	/// The animation effect prefab. Start this effect when hero's animation begins.
	/// </summary>
	private GameObject      aniBeginEffect;
	/// <summary>
	/// The animation effect prefab. Start this effect when hero's animation ready.
	/// </summary>
	private GameObject      aniReadyEffect;
	/// <summary>
	/// The animation effect prefab. Start this effect when hero's animation active.
	/// </summary>
	private GameObject      aniActiveEffect;
	/// <summary>
	/// The animation effect prefab. It start with active animation and will disappear when hero's animation over.
	/// </summary>
	private GameObject      aniActiveAttachEffect;
	/// <summary>
	/// The animation effect prefab. It start with active animation and can not attach hero.
	/// </summary>
	private GameObject      aniActiveOffsetEffect;
	/// <summary>
	/// Mark the positions that be choosed, and others can not be choosed again.
	/// </summary>
	private List<Int32>     markedPositions = new List<Int32>();
	/// <summary>
	/// Shared by every Skill instance because it is static.
	/// </summary>
	private static object   focusLock = new object();
	/// <summary>
	/// The finish event.
	/// 技能执行结束事件
	/// </summary>
	public event EventWithNoArgs finishEvent;

	#region public function
	/// <summary>
	/// Return target group of skill.
	/// 获得技能的目标组别
	/// </summary>
	/// <returns>The target group.</returns>
	public HeroGroup getTargetGroup() {
		HeroGroup result = HeroGroup.Friend;
		// Groups are relative: Friend means the master's own side and Enemy the other side, so an
		// enemy hero with a Friend-type skill targets HeroGroup.Enemy.
		if ( ( this.attribute.targetType == TargetType.Friend && this.master.trueGroup == HeroGroup.Friend ) ||
			 ( this.attribute.targetType == TargetType.Enemy && this.master.trueGroup == HeroGroup.Enemy ) ) {
			result = HeroGroup.Friend;
		} else if ( ( this.attribute.targetType == TargetType.Friend && this.master.trueGroup == HeroGroup.Enemy ) ||
			( this.attribute.targetType == TargetType.Enemy && this.master.trueGroup == HeroGroup.Friend ) ) {
			result = HeroGroup.Enemy;
		} else if ( this.attribute.targetType == TargetType.Self ) {
			// Targeting yourself resolves to your own true group, the same as a Friend-type skill.
			result = ( this.master.trueGroup == HeroGroup.Friend ) ? HeroGroup.Friend : HeroGroup.Enemy;
		}
		return result;
	}
	
	/// <summary>
	/// Gets the opposite group.
	/// 获得技能目标组的对立组
	/// </summary>
	/// <returns>The opposite group.</returns>
	public HeroGroup getOppositeGroup() {
		HeroGroup result = ( this.master.trueGroup == HeroGroup.Friend ) ? HeroGroup.Enemy : HeroGroup.Friend;
		return result;
	}

	/// <summary>
	/// Get the target based on algorithm.
	/// 在战场上根据技能算法获得英雄
	/// </summary>
	/// <returns>The aim target Hero.</returns>
	public Hero getAimTarget() {
		Hero result = null;
		// A preset target overrides the table's choose condition and ignores the marked positions.
		if ( this.preTarget != null ) {
			return this.preTarget;
		}
		if ( this.attribute.targetChooseCondition == TargetChooseCondition.RandomUnit ) {
			result = HeroManager.Instance.getHeroByRandomNumber( this.getTargetGroup(), this.getMarks() );
		}
		else if ( this.attribute.targetChooseCondition == TargetChooseCondition.CertainUnit ) {
			result = HeroManager.Instance.getHeroByCertainNumber( this.getTargetGroup(), this.getTargetGroup() == this.master.trueGroup, this.master.transform.position, this.attribute.targetChooseConitionValue, this.getMarks() );
		}
		else if ( this.attribute.targetChooseCondition == TargetChooseCondition.ValueHighest ) {
			result = HeroManager.Instance.getHeroByHighestAttribute( this.getTargetGroup(), (HeroAttributeType)this.attribute.targetChooseConitionValue, this.getMarks() );
		}
		else if ( this.attribute.targetChooseCondition == TargetChooseCondition.ValueLowest ) {
			result = HeroManager.Instance.getHeroByLowestAttribute( this.getTargetGroup(), (HeroAttributeType)this.attribute.targetChooseConitionValue, this.getMarks() );
		}
		return result;
	}
	
	/// <summary>
	/// Gets the aim position.
	/// 在战场上根据技能算法获得位置信息
	/// </summary>
	/// <returns>The aim position.</returns>
	public Vector3 getAimPosition() {
		Vector3 result = Vector3.zero;
		if ( this.attribute.targetChooseCondition == TargetChooseCondition.selfPosition ) {
			result = this.master.transform.position;
		}
		else if ( this.attribute.targetChooseCondition == TargetChooseCondition.friendCenter ) {
			result = HeroManager.Instance.getCenterOfGroup( this.master.trueGroup );
		}
		else if ( this.attribute.targetChooseCondition == TargetChooseCondition.enemyCenter ) {
			result = HeroManager.Instance.getCenterOfGroup( this.getOppositeGroup() );
		}
		// Shifts the point along the group's forward direction; a targetOffset of 2 moves it 2
		// units forward, and a negative value moves it backward.
		result += HeroManager.Instance.getHeroForwardOfGroup( this.master.trueGroup ) * this.attribute.targetOffset;
		return result;
	}
	
	/// <summary>
	/// Gets the sufferers in target area.
	/// 获得受该技能影响的英雄列表
	/// </summary>
	/// <returns>The sufferers in target area.</returns>
	/// <param name="pTarget">P target.</param>
	public List<Hero> getSufferersInTargetArea( Hero pTarget ) {
		List<Hero> result = new List<Hero>();
		if ( pTarget == null ) {
			return result;
		}
		Vector3 center = pTarget.transform.position;
		// A single-target area passes -1 as the range so the area query adds no other heroes; the
		// target itself is added explicitly below.
		Single range = this.attribute.targetEffectType == TargetEffectType.Single ? -1f : this.attribute.targetEffectArea;
		result.Add( pTarget );
		foreach ( Hero hero in HeroManager.Instance.getHeroesInArea( this.getTargetGroup(), center, range ) ) {
			// Skips the target found by the area query so it is not listed twice; heroes are
			// compared by position ID, not by reference.
			if ( hero.property.heroPositionID != pTarget.property.heroPositionID ) {
				result.Add( hero );
			}
		}
		return result;
	}
	
	/// <summary>
	/// Gets the sufferers in position area.
	/// </summary>
	/// <returns>The sufferers in position area.</returns>
	/// <param name="pPosition">P position.</param>
	public List<Hero> getSufferersInPositionArea( Vector3 pPosition ) {
		List<Hero> result = new List<Hero>();
		Vector3 center = pPosition;
		Single range = this.attribute.targetEffectType == TargetEffectType.Single ? -1f : this.attribute.targetEffectArea;
		foreach ( Hero hero in HeroManager.Instance.getHeroesInArea( this.getTargetGroup(), center, range ) ) {
			result.Add( hero );
		}
		return result;
	}
	#endregion

	#region Skill Progress Function
	/// <summary>
	/// Chooses the attack target.
	/// Because guard skill's target is master
	/// </summary>
	/// <returns>The attack target.</returns>
	public Hero chooseAttackTarget() {
		Hero result = null;
		if ( this.attribute.targetType == TargetType.Self ) {
			result = this.master;
		}
		else if ( this.attribute.targetType == TargetType.Friend ||
			this.attribute.targetType == TargetType.Enemy ) {
			result = this.getAimTarget();
		}
		return result;
	}

	/// <summary>
	/// Chooses the attack position.
	/// </summary>
	/// <returns>The attack position.</returns>
	public Vector3 chooseAttackPosition() {
		return this.getAimPosition();
	}

	/// <summary>
	/// Marks the position.
	/// </summary>
	/// <param name="pHeroPositionID">P hero position I.</param>
	public void markPositionID( Int32 pHeroPositionID ) {
		// With repeated targets allowed nothing is marked, so later loops may pick the same hero
		// again.
		if ( ! this.attribute.canTargetRepeat ) {
			markedPositions.Add( pHeroPositionID );
		}
	}

	/// <summary>
	/// Gets the marks.
	/// </summary>
	/// <returns>The marks.</returns>
	public List<Int32> getMarks() {
		return this.markedPositions;
	}

	/// <summary>
	/// Execute the specified skill.
	/// Set the move logic form.
	/// Active animation first.
	/// </summary>
	/// <param name="pMaster">P master.</param>
	/// <param name="pPreTarget">P pre target.</param>
	public void execute( Hero pMaster, Hero pPreTarget, Int32 pSkillPrototypeID, Int32 pSkillLevel, SkillPositionType pSkillPosType ) {
		// load config
		this.attribute = this.GetComponent<SkillAttribute>();
		this.attribute.loadFromSkillMetadata( SkillDataStore.getDataByLevelAndPrototypeID( pSkillLevel, pSkillPrototypeID ) );

		// init variable
		this.master   = pMaster;
		if ( this.master.timeManager != null ) {
			// This control action need the state of the timeManager.
			// So if the hero is dead, the action may interrup.
			// Ensure the continuity of the action.
			master.timeManager.addControlledObject( this.gameObject );
		}
		this.preTarget = pPreTarget;
		this.isRepealed = false;
		this.skillPosType = pSkillPosType;
		this.loopCount = this.attribute.loopCount;
		// A puzzled hero marks its own position so target choosing skips it; this mark stays for
		// the life of the list, as markedPositions is never cleared here.
		if ( this.master.signManager != null && this.master.signManager.hasControlledSign( HeroControlledSignType.Puzzled ) ) {
			// 如果Hero已经被魅惑，则需要标记其自身，使其技能作用范围排斥自己
			this.markedPositions.Add( this.master.property.heroPositionID );
		}
		if ( this.master.animationTrigger != null ) {
			// register animation event
			registerSkillAniEvents();
		}

		// if has animation
		if ( this.attribute.hasAnimation ) {
			// choose target or position
			if ( this.attribute.targetChooseType == TargetChooseType.Target ) {
				this.choosedTarget = this.chooseAttackTarget();
				// face to target
				if ( this.choosedTarget != null && this.attribute.targetType != TargetType.Self ) {
					iTween.LookTo( this.master.gameObject, this.choosedTarget.transform.position, 0.3f );
				}
			} else if ( this.attribute.targetChooseType == TargetChooseType.Position ) {
				this.choosedPosition = this.chooseAttackPosition();
				if ( this.animationActiveOffsetPrefab == null ) {
					// face to position
					if ( Vector3.Distance( this.master.transform.position, this.choosedPosition ) > 0.1f ) {
						iTween.LookTo( this.master.gameObject, this.choosedPosition, 0.3f );
					}
				}
				else {
					// face to animationOffsetPosition
					Vector3 actualPosition = this.choosedPosition;
					if ( this.animationOffset != 0 ) {
						actualPosition = this.master.transform.position + HeroManager.Instance.getHeroForwardOfGroup( this.master.trueGroup ) * this.animationOffset;
					}
					Vector3 lookPosition = Vector3.zero;
					// The effect faces only forward or backward along the world front axis; when
					// the positions compare equal, the hero's current facing decides which way.
					if ( GameStateManager.Instance.compareOnWorld( actualPosition, this.master.transform.position ) > 0 ) {
						lookPosition = this.master.transform.position + GameStateManager.Instance.getWorldFront();
					} else if ( GameStateManager.Instance.compareOnWorld( actualPosition, this.master.transform.position ) < 0 ) {
						lookPosition = this.master.transform.position - GameStateManager.Instance.getWorldFront();
					} else if ( GameStateManager.Instance.compareOnWorld( actualPosition, this.master.transform.position ) == 0 ) {
						lookPosition = (Vector3.Dot( this.master.getMyStraightFront(), GameStateManager.Instance.getWorldFront() ) > 0) ? 
							this.master.transform.position + GameStateManager.Instance.getWorldFront() : this.master.transform.position - GameStateManager.Instance.getWorldFront();
					}
					iTween.LookTo( this.master.gameObject, lookPosition, 0.3f );
				}
			}
			if ( this.master.actionManager != null ) {
				// Each cast has a 50% chance to use the special prepare animation, and with it the
				// second active prefab when that prefab exists.
				this.isSpecialAttack = UsefulMath.guessWithChance( 0.5f );
				if ( isSpecialAttack && ! String.IsNullOrEmpty( this.attribute.animation_Prepare2 ) ) {
					// prepare special action
					this.master.actionManager.playOnce( this.attribute.animation_Prepare2 );
				} else {
					// prepare action
					this.master.actionManager.playOnce( this.attribute.animation_Prepare );
				}
			}

			// skill animation begin, ready, active, over
			this.skillAniBegin();
		}
		// if has no animation
		else {
			// choose target or position
			if ( this.attribute.targetChooseType == TargetChooseType.Target ) {
				this.choosedTarget = this.chooseAttackTarget();
			} else if ( this.attribute.targetChooseType == TargetChooseType.Position ) {
				this.choosedPosition = this.chooseAttackPosition();
			}
			// play Skill release sound
			Singleton<SoundManager>.Instance.playSkillSound( SkillSoundType.Active, this.skillPosType, master.property.heroModelID );
			this.skillActiveWithoutAni();
			this.activeSkill();
		}
	}

	/// <summary>
	/// Loop this skill.
	/// </summary>
	public void loop() {
		// Decremented before the test, so a loopCount of 1 fires once and never schedules another
		// round; a loopCount of 3 gives three activations in total.
		this.loopCount--;
		if ( this.loopCount > 0 ) {
			// choose target or position
			if ( this.attribute.targetChooseType == TargetChooseType.Target ) {
				this.choosedTarget = this.chooseAttackTarget();
			} else if ( this.attribute.targetChooseType == TargetChooseType.Position ) {
				this.choosedPosition = this.chooseAttackPosition();
			}
			if ( ! this.attribute.isMovingLoop ) {
				// next loop
				TimedDelayCall.startCalling( this.gameObject, this.attribute.loopInterval, this.activeOnce );
			} else {
				// move
				this.moveLogic.loopLogic();
			}
		} else {
			// Skills without movement (move type None; a moving skill's move logic finishes it) that
			// are persistent finish here after the last loop instead of in skillAniOver, which
			// finishes only the non-persistent ones.
			if ( this.attribute.moveType == SkillMoveType.None && this.attribute.isPersistent ) {
				this.finish();
			}
			// Skills without movement trigger the Finish addition skill here; finish() triggers it
			// only for moving skills, so each skill type fires it once.
			if ( this.attribute.moveType == SkillMoveType.None && this.master.skillManager != null && this.attribute.additionType == SkillAdditionType.Finish ) {
				// trigger addition hit skill
				this.master.skillManager.liberateAdditionSkill( this.attribute.additionSkillPrototypeID, this.attribute.additionSkillLevel, this.attribute.additionSkillChance );
			}
			// 技能20秒后关闭
			TimedDelayCall.startCalling( this.gameObject, 20.0f, this.delayDeactive );
		}
	}

	/// <summary>
	/// Repeal this skill.
	/// </summary>
	public void repeal() {
		this.isRepealed = true;
		this.master.isInFocus = false;
		// Cancels a pending delayActive so a repealed skill never builds its move logic or spawns
		// entities.
		TimedDelayCall.stopCalling( this.gameObject, this.delayActive );
		if ( this.master.animationTrigger != null ) {
			// unregister animation event
			unregisterSkillAniEvents();
		}
		if ( this.master.signManager != null ) {
			// remove immunity sign
			foreach ( HeroImmunitySignType immunitySignType in this.attribute.openedImmunitySigns ) {
				this.master.signManager.removeImmunitySign( immunitySignType );
			}
		}
		clearEffects();
		if ( this.moveLogic != null ) {
			this.moveLogic.repealLogic();
		}
		// Persistent, moving-loop and still-looping skills may have an activeOnce call queued,
		// which would otherwise fire after the repeal.
		if ( this.attribute.isPersistent || this.attribute.isMovingLoop || this.loopCount > 0 ) {
			TimedDelayCall.stopCalling( this.gameObject, this.activeOnce );
		}
		// 技能10秒后关闭
		TimedDelayCall.startCalling( this.gameObject, 10.0f, this.delayDeactive );
	}

	/// <summary>
	/// Delays the deactive.
	/// </summary>
	private void delayDeactive() {
		this.gameObject.SetActive( false );
	}

	/// <summary>
	/// Finish this skill.
	/// </summary>
	public void finish() {
		// A repealed skill already did its own cleanup in repeal, so finish neither cleans up
		// twice nor raises finishEvent.
		if ( isRepealed ) {
			return;
		}
		if ( this.master.animationTrigger != null ) {
			// unregister animation event
			unregisterSkillAniEvents();
		}
		if ( this.master.signManager != null ) {
			// remove immunity sign
			foreach ( HeroImmunitySignType immunitySignType in this.attribute.openedImmunitySigns ) {
				this.master.signManager.removeImmunitySign( immunitySignType );
			}
		}
		clearEffects();
		if ( this.finishEvent != null ) {
			this.finishEvent();
		}
		if ( this.attribute.moveType != SkillMoveType.None && this.master.skillManager != null && this.attribute.additionType == SkillAdditionType.Finish ) {
			// trigger addition hit skill
			this.master.skillManager.liberateAdditionSkill( this.attribute.additionSkillPrototypeID, this.attribute.additionSkillLevel, this.attribute.additionSkillChance );
		}
	}

	/// <summary>
	/// Actives the skill.
	/// </summary>
	private void activeSkill() {
		// Guards against a delayed call arriving after the object was destroyed or deactivated,
		// which repeal and the deactivation timers both lead to.
		if ( this == null || ! this.gameObject.activeSelf ) {
			return;
		}
		if ( this.master.signManager != null ) {
			// add intensity sign
			foreach ( HeroImmunitySignType immunitySignType in this.attribute.openedImmunitySigns ) {
				this.master.signManager.addImmunitySign( immunitySignType );
			}
		}
		if ( this.master.skillManager != null ) {
			if ( this.attribute.additionType == SkillAdditionType.Active ) {
				// trigger addition hit skill
				this.master.skillManager.liberateAdditionSkill( this.attribute.additionSkillPrototypeID, this.attribute.additionSkillLevel, this.attribute.additionSkillChance );
			}
			// trigger other skill
			this.master.skillManager.triggerSkill( SkillTriggerType.Attack, null );
		}
		TimedDelayCall.startCalling( this.gameObject, this.activeDelay, this.delayActive );
	}

	/// <summary>
	/// Delays the active.
	/// Add move logic component, let it to continue.
	/// </summary>
	private void delayActive() {
		// The move logic class is found by name: the move type's enum name is appended to
		// "SkillMoveLogic_", so every SkillType value needs a component class with that exact
		// name.
		this.moveLogic = (SkillMoveLogic)(this.gameObject.AddComponent( "SkillMoveLogic_" + this.attribute.moveType.ToString() ));
		moveLogic.initSkillMoveLogic( this.master, this );
		moveLogic.activeLogic( this.activeOnce );
	}

	/// <summary>
	/// Actives the once.
	/// </summary>
	private void activeOnce() {
		if ( this.master == null || this.master.gameObject == null ) {
			// Returns without spawning an entity or calling loop, so the loop chain stops here and
			// no later loop step or delayed deactivation is scheduled from this path.
			return;
		}
		Vector3 activePosition = this.master.getAttackTransByNumber( this.attribute.attakTransNumber ).position;
		ActiveEntity activeEntity = null;
		if ( ! this.attribute.hasBullet ) {
			// damage instantly
			activeEntity = this.gameObject.AddComponent<ImmediateEntity>();
		} else {
			// no hited flow immediately
			activeEntity = this.gameObject.AddComponent<BulletEntity>();
		}
		if ( this.attribute.targetChooseType == TargetChooseType.Target ) {
			if ( this.choosedTarget != null ) {
				this.markPositionID( this.choosedTarget.property.heroPositionID );
				activeEntity.activeWithTarget( this, activePosition, this.sourceTrans, this.choosedTarget, this.attribute.springCount, this.attribute.springGap );
			}
		} else if ( this.attribute.targetChooseType == TargetChooseType.Position ) {
			activeEntity.activeWithPosition( this, activePosition, this.sourceTrans, this.choosedPosition, this.attribute.springCount, this.attribute.springGap );
		}
		this.loop();
	}

	/// <summary>
	/// Actives the skill without animation.
	/// </summary>
	private void skillActiveWithoutAni() {
		Vector3 center = Vector3.zero;
		if ( this.attribute.targetChooseType == TargetChooseType.Target ) {
			if ( this.choosedTarget != null ) {
				center = this.choosedTarget.transform.position;
			}
		} else if ( this.attribute.targetChooseType == TargetChooseType.Position ) {
			center = this.choosedPosition;
		}
		Quaternion eulerAngles = Quaternion.identity;
		// Uses myGroup for the rotation, while targeting elsewhere uses trueGroup.
		if ( this.master.myGroup == HeroGroup.Friend ) {
			eulerAngles = GameStateManager.Instance.getWorldPositiveQuaternion();
		} else {
			eulerAngles = GameStateManager.Instance.getWorldNegativeQuaternion();
		}
		if ( this.animationActivePrefab != null ) {
			this.aniActiveEffect = (GameObject)Instantiate( this.animationActivePrefab, center, eulerAngles );
			// Added to SkillManager's control list, then parented under SkillManager, so the
			// effect is not removed along with the hero.
			SkillManager.Instance.addControlledObject( this.aniActiveEffect, false );	// not only under hero, but controlled by himself
			this.aniActiveEffect.transform.parent = SkillManager.Instance.transform;
		}
	}
	#endregion

	#region Control Skill Animation
	/// <summary>
	/// Registers the skill ani events.
	/// Let hero's animation control skill's animation
	/// </summary>
	private void registerSkillAniEvents() {
		if ( ! this.attribute.hasAnimation ) {
			return;
		}
		this.master.animationTrigger.skillAniReadyEvent += this.skillAniReady;
		this.master.animationTrigger.skillAniActiveEvent += this.skillAniActive;
		this.master.animationTrigger.skillAniOverEvent += this.skillAniOver;
	}
	
	/// <summary>
	/// Unregisters the skill ani events.
	/// </summary>
	private void unregisterSkillAniEvents() {
		if ( ! this.attribute.hasAnimation ) {
			return;
		}
		this.master.animationTrigger.skillAniReadyEvent -= this.skillAniReady;
		this.master.animationTrigger.skillAniActiveEvent -= this.skillAniActive;
		this.master.animationTrigger.skillAniOverEvent -= this.skillAniOver;
	}

	/// <summary>
	/// Game the skill ani event begin. at once
	/// 当英雄动画开始时，积极响应出动技能动画开始的特效
	/// </summary>
	private void skillAniBegin() {
		if ( this.animationBeginPrefab != null ) {
			this.aniBeginEffect = (GameObject)Instantiate( this.animationBeginPrefab );
			SkillManager.Instance.addControlledObject( this.aniBeginEffect, false );	// not only under hero, but controlled by himself
			this.aniBeginEffect.transform.parent = this.master.transform;
			this.aniBeginEffect.transform.localPosition = Vector3.zero;
			this.aniBeginEffect.transform.localRotation = Quaternion.identity;
		}
		// play Skill release sound
		Singleton<SoundManager>.Instance.playSkillSound( SkillSoundType.Ready, this.skillPosType, master.property.heroModelID );
	}

	/// <summary>
	/// Game the skill ani event ready. before action's end 
	/// 当英雄技能动画Ready时，积极响应出动技能Ready特效
	/// </summary>
	private void skillAniReady() {
		Vector3 center = Vector3.zero;
		if ( this.attribute.targetChooseType == TargetChooseType.Target ) {
			if ( this.choosedTarget != null ) {
				center = this.choosedTarget.transform.position;
			}
		} else if ( this.attribute.targetChooseType == TargetChooseType.Position ) {
			center = this.choosedPosition;
		}
		if ( this.animationReadyPrefab != null ) {
			this.aniReadyEffect = (GameObject)Instantiate( this.animationReadyPrefab );
			SkillManager.Instance.addControlledObject( this.aniReadyEffect, false );	// not only under hero, but controlled by himself
			this.aniReadyEffect.transform.parent = this.master.transform;
			this.aniReadyEffect.transform.localPosition = Vector3.zero;
			this.aniReadyEffect.transform.localRotation = Quaternion.identity;
			LineEffect lineEffect = this.aniReadyEffect.GetComponent<LineEffect>();
			if ( lineEffect != null ) {
				// The line end's height is replaced by readyLineYOffset rather than added to it,
				// so the target's own height is discarded.
				center.y = this.readyLineYOffset;
				lineEffect.setPoints( this.master.getAttackTransByNumber( this.attribute.attakTransNumber ).position, center );
			}
		}
		if ( this.animationReadyPoint != null ) {
			GameObject aniReadyPoint = (GameObject)Instantiate( this.animationReadyPoint );
			SkillManager.Instance.addControlledObject( aniReadyPoint, false );	// not only under hero, but controlled by himself
			aniReadyPoint.transform.position = center;
		}
	}
	
	/// <summary>
	/// Game the skill ani event active. after action's end
	/// 当英雄技能动画Active时，积极响应出动技能Active特效
	/// </summary>
	private void skillAniActive() {
		// 动作开始后，英雄在战场上的自由权转移，便于锁定目标准确的位置信息
		this.master.isInFocus = false;

		// active flash
		if ( this.animationActivePrefab != null ) {
			// A second active event destroys the previous flash before making a new one, so a hero
			// never has two active flashes at once.
			if ( this.aniActiveEffect != null ) {
				Destroy( this.aniActiveEffect );
			}
			// just instantiate a new flash
			if ( this.isSpecialAttack && this.animationActivePrefab2 != null ) {
				this.aniActiveEffect = (GameObject)Instantiate( this.animationActivePrefab2 );
			} else {
				this.aniActiveEffect = (GameObject)Instantiate( this.animationActivePrefab );
			}
			SkillManager.Instance.addControlledObject( this.aniActiveEffect, false );	// not only under hero, but controlled by himself
			this.aniActiveEffect.transform.parent = this.master.transform;
			this.aniActiveEffect.transform.localPosition = Vector3.zero;
			this.aniActiveEffect.transform.localRotation = Quaternion.identity;
		}
		// active attach flash
		if ( this.animationActiveAttachPrefab != null ) {
			this.aniActiveAttachEffect = (GameObject)Instantiate( this.animationActiveAttachPrefab );
			SkillManager.Instance.addControlledObject( this.aniActiveAttachEffect, false );	// not only under hero, but controlled by himself
			this.aniActiveAttachEffect.transform.parent = this.master.getAttackTransByNumber( this.attribute.attakTransNumber );
			this.aniActiveAttachEffect.transform.localPosition = Vector3.zero;
			this.aniActiveAttachEffect.transform.localRotation = Quaternion.identity;
		}
		// only once
		if ( this.animationActiveOffsetPrefab != null ) {
			// Spawned at (1000, 1000, 1000) so it is placed away from the battlefield until its
			// real position is set a few lines below.
			this.aniActiveOffsetEffect = (GameObject)Instantiate( this.animationActiveOffsetPrefab, Vector3.one * 1000f, Quaternion.identity );
			SkillManager.Instance.addControlledObject( this.aniActiveOffsetEffect, false );	// not only under hero, but controlled by himself
			// When the effect does not follow, it is placed under this skill's parent, so it stays
			// in place as the hero moves.
			this.aniActiveOffsetEffect.transform.parent = this.isOffsetFollowed ? this.master.transform : this.transform.parent;	// if isOffsetFollowed, attached to Hero
			Vector3 actualPosition = this.choosedPosition;
			if ( this.animationOffset != 0 ) {
				actualPosition = this.master.transform.position + HeroManager.Instance.getHeroForwardOfGroup( this.master.trueGroup ) * this.animationOffset;
			}
			// Ground-level placement: the offset effect always sits at y = 0 whatever height the
			// hero or chosen position has.
			actualPosition.y = 0;
			this.aniActiveOffsetEffect.transform.position = actualPosition;
			this.aniActiveOffsetEffect.transform.localRotation = Quaternion.identity;
			if ( GameStateManager.Instance.compareOnWorld( actualPosition, this.master.transform.position ) > 0 ) {
				this.aniActiveOffsetEffect.transform.localRotation = GameStateManager.Instance.getWorldPositiveQuaternion();
			} else if ( GameStateManager.Instance.compareOnWorld( actualPosition, this.master.transform.position ) < 0 ) {
				this.aniActiveOffsetEffect.transform.localRotation = GameStateManager.Instance.getWorldNegativeQuaternion();
			} else if ( GameStateManager.Instance.compareOnWorld( actualPosition, this.master.transform.position ) == 0 ) {
				this.aniActiveOffsetEffect.transform.localRotation = (Vector3.Dot( this.master.getMyStraightFront(), GameStateManager.Instance.getWorldFront() ) > 0) ? 
					GameStateManager.Instance.getWorldPositiveQuaternion() : GameStateManager.Instance.getWorldNegativeQuaternion();
			}
			SourceEntity entity = this.aniActiveOffsetEffect.GetComponent<SourceEntity>();
			if ( entity != null ) {
				this.sourceTrans = entity.sourceTransform;
			}
		}
		// play Skill release sound
		Singleton<SoundManager>.Instance.playSkillSound( SkillSoundType.Active, this.skillPosType, master.property.heroModelID );
		// skill active
		this.activeSkill();
	}
	
	/// <summary>
	/// Game the skill ani event over. after action's end
	/// 当英雄动画结束时，结束技能特效，结束技能
	/// </summary>
	private void skillAniOver() {
		if ( this.attribute.moveType == SkillMoveType.None && ! this.attribute.isPersistent ) {
			this.finish();
		}
	}

	/// <summary>
	/// Clears the effects.
	/// </summary>
	private void clearEffects() {
		if ( this.aniBeginEffect != null ) {
			Destroy( this.aniBeginEffect );
		}
		if ( this.aniReadyEffect != null ) {
			Destroy( this.aniReadyEffect );
		}
		// Some skill's active animation will keep showing
		if ( this.aniActiveEffect != null && ! this.autoDestroyActive ) {
			Destroy( this.aniActiveEffect );
		}
		if ( this.aniActiveAttachEffect != null ) {
			Destroy( this.aniActiveAttachEffect );
		}
		// Non-persistent skills leave the offset effect alive after finishing.
		if ( this.attribute.isPersistent && this.aniActiveOffsetEffect != null && ! this.autoDestroyActive ) {
			Destroy( this.aniActiveOffsetEffect );
		}
	}
	#endregion
}
