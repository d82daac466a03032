/*
 * Runs a buff effect on a hero as a repeating tick. startEffect stores the effect, the hero
 * carrying it and the casting skill's hero, then calls activeOnce at once. activeOnce runs the
 * subclass logic, grants the kill credit once, and reschedules itself through TimedDelayCall at
 * the effect's loop interval until stopEffect cancels that schedule. Subclasses override
 * activeLogic and stopLogic and use the record helpers to credit damage to the attacker.
 */
using UnityEngine;

public class BuffEffectEntity : MonoBehaviour {

	protected BuffEffect buffEffect = null;

	protected Hero master = null;

	protected Hero attackerHero = null;

	public void startEffect( Hero pMaster, Skill pSkill, BuffEffect pEffect ){
		buffEffect = pEffect;
		master = pMaster;
		// With no skill, attackerHero stays null, which turns off the kill credit in activeOnce.
		if(pSkill != null) 
			attackerHero = pSkill.master;
		activeOnce();
	}

	public void stopEffect(){
		stopLogic();
		TimedDelayCall.stopCalling( gameObject, activeOnce );
	}

	private void activeOnce(){
		activeLogic();

		// hasKiller makes the kill credit fire once per death, even if several effects tick on the
		// same dead hero.
		if( master.property.hp <= 0 && !master.hasKiller && attackerHero != null ) {
			master.hasKiller = true;
			attackerHero.skillManager.triggerSkill( SkillTriggerType.Kill, null );
			
			float tSuckMp = Formulas.calculateKillRecoverMp( attackerHero.property.maxMp );
			attackerHero.changeMP( tSuckMp );
			attackerHero.jumpWords( string.Format(Localization.Get("KillAddMp"),(int)tSuckMp), ColorType.Blue, 30 );
			if(!master.isSummoned)
			{
				int tPositionID = master.property.heroPositionID;
				// A shaped hero credits the position of its original form instead of its current
				// one.
				if( master.isShaped && master.originalShape != null)
				{
					tPositionID = master.originalShape.property.heroPositionID;
				}
				attackerHero.property.addKillCount( tPositionID );
			}
		}

		// The reschedule runs on every tick, including ticks after the hero has died.
		TimedDelayCall.startCalling( gameObject, buffEffect.loopInterval, activeOnce );
	}
	
	protected virtual void activeLogic(){
	}
	
	protected virtual void stopLogic(){
	}

	protected float getRelativeValue( Hero pHero, HeroAttributeType pAttrType ){
		float tValue = pHero.property.getProperty( pAttrType );
		// LoseHp and LoseMp are scaled by the matching maximum, e.g. LoseHp 0.2 with MaxHp 1000
		// gives 200.
		if( pAttrType == HeroAttributeType.LoseHp )
		{
			tValue *= pHero.property.getProperty( HeroAttributeType.MaxHp );
		}
		else if( pAttrType == HeroAttributeType.LoseMp )
		{
			tValue *= pHero.property.getProperty( HeroAttributeType.MaxMp );
		}
		return tValue;
	}
	
	protected void recordPhysicalDamage( float pDamage )
	{
		attackerHero.property.recordPhysicalDamage(pDamage);
	}
	
	protected void recordMagicalDamage( float pDamage )
	{
		attackerHero.property.recordMagicalDamage(pDamage);
	}
	
	protected void recordFixDamage( float pDamage )
	{
		attackerHero.property.recordFixDamage(pDamage);
	}
	protected void recordDamage( float pDamage )
	{
		attackerHero.property.recordDamage(pDamage);
	}
}
