/*
 * Top-level window for the resource and equipment instance maps. OnOpen takes the instance type
 * from args[0], shows the matching panel and initialises it. If InstanceMapMark still carries a
 * mark, it then replays the chapter button recorded there, so the same difficulty list opens
 * again. Entering a chapter plays the forward tweens and sets bInChildMenu. The close button first
 * backs out of that child menu with the reverse tweens, and only a second press closes the window.
 */
using UnityEngine;

public class UIInstanceMap : UIWindow {
	public float durationValue;
	public TweenAlpha tCenterTween;
	public TweenPosition tTitleTween;
	public TweenScale tDifficultTween;
	public TweenPosition tDifficultTitleTween;


	public ResourceMapPanel ResourceMapPanel;
	public EquipMapPanel EquipMapPanel;

	public UILabel EquipTitleLabel;
	public UILabel ResourTitleLabel;

	public GameObject ResourceEquipEffect;
	public GameObject ResourceExpEffect1;
	public GameObject ResourceExpEffect2;
    
	private InstanceType mCurrentType;

	private InstanceMetadata mInstanceMetaData;

	/// <summary>
	/// True while a chapter's difficulty list is shown. It decides whether the close button steps
	/// back or closes the window.
	/// </summary>
	private bool bInChildMenu = false;

	protected override void OnOpen(params object[] args) 
	{
		Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
		// args must hold an InstanceType as its first element.
		mCurrentType = (InstanceType)args[0];
		GameCore.singleTon().mInstanceType = mCurrentType;
		mInstanceMetaData = InstanceDataStore.getDataByType(mCurrentType);
		// With no metadata for the type, the panels are not set up and the mark is left untouched.
		if (mInstanceMetaData == null) { return; }
		bInChildMenu = false;
		SetInstanceUI ();
		// The mark is set at the end of every open that finds metadata and is cleared by
		// OnCloseButton. So the saved chapter is replayed only if that button has not been pressed
		// since.
		if (InstanceMapMark.GetInstance ().BMark) {
			// The saved type chooses which panel's handler is called, and the saved index chooses
			// which button.
			if (InstanceMapMark.GetInstance ().mInstanceType == InstanceType.InstanceTypeEuip) {
				if (InstanceMapMark.GetInstance ().ChapterIndex == 0) {
					EquipMapPanel.OnLowerButton ();
				} else if (InstanceMapMark.GetInstance ().ChapterIndex == 1) {
					EquipMapPanel.OnMiddleButton ();
				} else if (InstanceMapMark.GetInstance ().ChapterIndex == 2) {
					EquipMapPanel.OnHighButton ();
				}
			} else if (InstanceMapMark.GetInstance ().mInstanceType == InstanceType.InstanceTypeRes) {
				if (InstanceMapMark.GetInstance ().ChapterIndex == 0) {
					ResourceMapPanel.OnExpCheckPoint ();
				} else if (InstanceMapMark.GetInstance ().ChapterIndex == 1) {
					ResourceMapPanel.OnMoneyCheckPoint ();
				}
			}
		}

		// Recorded after the replay, so the replay reads the values saved by the previous visit.
		InstanceMapMark.GetInstance ().BMark = true;
		InstanceMapMark.GetInstance ().mInstanceType = mCurrentType;
	}

	protected override void OnClose() {
		Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar ();
	}

	protected override void OnFocusIn() {
		Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
	}


	//设置UI的显示以及内容.
	public void SetInstanceUI()
	{
		// For the two handled types, exactly one title and one panel are shown, and the shown
		// panel is initialised again with this window as its owner.
		this.EquipTitleLabel.gameObject.SetActive (mCurrentType == InstanceType.InstanceTypeEuip);
		this.ResourTitleLabel.gameObject.SetActive (mCurrentType == InstanceType.InstanceTypeRes);
		if (mCurrentType == InstanceType.InstanceTypeRes) {
			this.ResourceMapPanel.gameObject.SetActive(true);
			this.EquipMapPanel.gameObject.SetActive(false);
			this.ResourceMapPanel.Init(this);
		} 
		else if (mCurrentType == InstanceType.InstanceTypeEuip) {
			this.EquipMapPanel.gameObject.SetActive(true);
			this.ResourceMapPanel.gameObject.SetActive(false);
			this.EquipMapPanel.Init(this);
		}
	}
	public void SetResourceEffect(bool bShow)
	{
		this.ResourceEquipEffect.SetActive (bShow);
		this.ResourceExpEffect1.SetActive (bShow);
		this.ResourceExpEffect2.SetActive (bShow);
	}
	/// <summary>
	/// Example with durationValue 0.3: the centre and title tweens run from 0 to 0.3 s, then the
	/// difficulty tweens run from 0.3 to 0.6 s.
	/// </summary>
	public void PlayForwardAnimatioin()
	{
		bInChildMenu = true;
		this.SetResourceEffect (false);
		tCenterTween.delay = 0;
		tCenterTween.duration = durationValue;
		tCenterTween.PlayForward ();
		tTitleTween.delay = 0;
		tTitleTween.duration = durationValue;
		tTitleTween.PlayForward ();
		tDifficultTween.duration = durationValue;
		tDifficultTween.delay = durationValue;
		tDifficultTween.PlayForward ();
		tDifficultTitleTween.duration = durationValue;
		tDifficultTitleTween.delay = durationValue;
		tDifficultTitleTween.PlayForward ();
	}
	/// <summary>
	/// Mirror of the forward sequence: the difficulty tweens go back first, and the centre and
	/// title follow one duration later.
	/// </summary>
	public void PlayPlayReverseAnimatioin()
	{
		
		tCenterTween.delay = durationValue;
		tCenterTween.duration = durationValue;
		tCenterTween.PlayReverse ();
		tTitleTween.delay = durationValue;
		tTitleTween.duration = durationValue;
		tTitleTween.PlayReverse ();
		tDifficultTween.delay = 0f;
		tDifficultTween.duration = durationValue;
		tDifficultTween.PlayReverse ();
		tDifficultTitleTween.delay = 0f;
		tDifficultTitleTween.duration = durationValue;
		tDifficultTitleTween.PlayReverse ();
	}
	/// <summary>
	/// Called by name through Invoke, so renaming it breaks the delayed call in OnCloseButton.
	/// </summary>
	void SetResourceEffectTrue()
	{
		SetResourceEffect (true);
	}
	public void OnCloseButton()
	{
		GameCore.singleTon ().maskFormationHero = HeroMainAttribute.None;
		InstanceMapMark.GetInstance ().BMark = false;
		if (bInChildMenu) {
			PlayPlayReverseAnimatioin();
			// The map effects return 0.6 s later. This fixed delay does not follow durationValue.
			Invoke("SetResourceEffectTrue",0.6f);
			bInChildMenu = false;
		}
		else
		{
			CloseWindow();
		}
	}
}
