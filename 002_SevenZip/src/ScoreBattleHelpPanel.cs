/*
 * Help popup that shows the step object matching args[0], scaling in on open and out before
 * closing.
 */
using UnityEngine;

public class ScoreBattleHelpPanel: UIWindow
{
	public TweenScale mTweenScale;
	public GameObject Step1Obj;
	public GameObject Step2Obj;
	public GameObject Step3Obj;	
	
	private HelpType mHelpType;

	public override void Init()
	{
		base.Init();
	}
	
	protected override void OnOpen (params object[] args)
	{
		mHelpType = (HelpType)args[0];
		
		Step1Obj.SetActive(mHelpType == HelpType.Step1);
		Step2Obj.SetActive(mHelpType == HelpType.Step2);
		Step3Obj.SetActive(mHelpType == HelpType.Step3);
		
		// Clears any close callback left from OnCloseButton, so the opening tween does not close
		// the window.
		mTweenScale.onFinished.Clear();
		mTweenScale.PlayForward();
	}
	
	public void OnCloseButton()
	{
		mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
		mTweenScale.PlayReverse();
	}
}
