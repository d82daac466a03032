/*
 * Result window for a quality or star upgrade. It fills the HeroIcon comparison, plays the card
 * effect, picks the headline sprite and scales it in; closing stops all UI effects.
 */
using UnityEngine;

public class UpdateAttributeResultPanel : UIWindow
{

	public HeroIcon				HeroIcon;
	public TweenScale			mTweenScale;
    public UISprite             TextSprite;

	private int m_heroId;

	public override void Init ()
	{
		base.Init ();
	}

	protected override void OnOpen (params object[] args)
	{
		m_heroId = (int)args[0];

		// args[0] is the hero id and args[1] the display type, passed as an int.
		HeroIconType type = (HeroIconType)(int)args [1];
		HeroIcon.Init (m_heroId, type);

        Singleton<UIEffectMgr>.Instance.PlayEffect (EffType.CardEff);
		if (type == HeroIconType.HeroIconStar)
			TextSprite.spriteName = "eff_upgrade";
        else
        {
			int _quality = HeroCardData.getHeroCardUnitData (m_heroId).heroBaseData.quality;
            //1,4,7 进化,2,3,5,6,8,9 等品提示 
            if (_quality==1||_quality==4||_quality==7)
                TextSprite.spriteName = "eff_evolution";
            else TextSprite.spriteName = "eff_advance";
        }
        TextSprite.MakePixelPerfect();

        // Earlier finish callbacks are cleared so replaying the tween triggers none of them.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward ();
	}

	protected override void OnClose ()
	{
		Singleton<UIEffectMgr>.Instance.StopAllEffect();
	}

	public void OnCloseButton ()
	{
		CloseWindow();
	}
}
