/*
 * Runs a loading screen that survives the scene switch. Start shows a random localized tip,
 * animates the progress bar and begins loading the next scene through SceneManager. Update watches
 * the returned AsyncOperation. Once it is done, Update fills the bar, shows the finish text, then
 * fades out the screen and destroys it. The excuteDestroy flag ensures this happens only once.
 */
using UnityEngine;
using System.Collections;

public class TransitionScene : MonoBehaviour {
	
	
	public ProgressBarController slider;
	public TweenAlpha loadingTween;

    public UILabel labelSign;
    public UILabel labelTips;
	

	private AsyncOperation async;
	
	private bool excuteDestroy = false;

    public GameObject TexturePrefab;
    public GameObject TextureParent;
	

	#region	Unity lifecycle

	private void Start(){

        // The screen is kept across the load so it can still report completion and fade out in the
        // next scene.
        DontDestroyOnLoad(gameObject);
        TipsMetadata tTransData = TipsDataStore.getRandomTip();

        labelTips.text = Localization.Get(tTransData.loadDescriptionID.ToString());
		slider.slideTo(1.0f,1.5f,0.0f);

		StartCoroutine(delayLoadScene());
        labelSign.text = Localization.Get("LoadResource");

        GameObject tTexture = NGUITools.AddChild(TextureParent, TexturePrefab);
        Tools.SetGameObjectLayer(tTexture, GameLayer.TransitionLayer);
	}
	
	private void Update(){

        if (async != null && async.isDone == true)
        {
            slider.GetComponent<UIProgressBar>().value = 1.0f;
            labelSign.text = Localization.Get("Loading_Finish");
            // Update keeps seeing isDone as true every frame, so this flag stops the fade-out
            // coroutine from starting more than once.
            if (excuteDestroy == false){
				
				excuteDestroy = true;
				StartCoroutine("delayDestroy");
			}
		}
	}
	#endregion	

	protected IEnumerator delayDestroy(){
		
		yield return new WaitForSeconds(0.1f);
		loadingTween.ResetToBeginning();
		loadingTween.Play();
		yield return new WaitForSeconds(0.6f);
		Destroy(gameObject);
	}
	
	protected IEnumerator delayLoadScene(){
		
		yield return new WaitForSeconds(0.0f);
		async = Singleton<SceneManager>.Instance.loadNextScene();
		
	}
}
