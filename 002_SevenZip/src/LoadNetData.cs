/*
 * Drives the loading screen after login. It follows the asset-bundle loading progress, then
 * fetches player data from the server in a fixed chain where each response handler moves the
 * progress bar one seventeenth further and sends the next request. Requests never overlap, because
 * each one is sent only from the previous response's handler. After the friend-apply list returns,
 * RequestDataOver marks the data as loaded and switches the game state to either the story map or
 * the world map.
 */
using UnityEngine;
using System.Collections;

public class LoadNetData : MonoNotifier {
    public ProgressBarController LoadingBar;
    public UILabel TipLabel;
    public UILabel loadLabel;
    public GameObject TexturePrefab;
    public GameObject TextureParent;
    /// <summary>
    /// Last progress value reported by the asset loader; OnLoadRes uses it as the starting point of
    /// the next bar animation, and BeginLoadRes resets it to 0.
    /// </summary>
    float fCurrentProgress = 0.0f;
    /// <summary>
    /// Divisor for the request chain's progress: each handler slides from (17-n-1)/17 to (17-n)/17,
    /// so the first goes from 0 to 1/17 ≈ 0.059 and the friend-list step from 15/17 to 16/17 ≈
    /// 0.94.
    /// </summary>
    float loadInfoCount = 17.0f;
    /// <summary>
    /// Second argument to every slideTo call, shared by the asset progress and the request steps.
    /// </summary>
    float timeInveral = 0.1f;

    void Awake() {
        this.loadLabel.text = Localization.Get("LoadResource");

        // Asset loader events are subscribed here and removed in EndLoadRes, so the bar stops
        // following asset progress once loading ends.
        Singleton<AssetsBundleManager>.Instance.BeginLoadResource += this.BeginLoadRes;
        Singleton<AssetsBundleManager>.Instance.EndLoadResource += this.EndLoadRes;
        Singleton<AssetsBundleManager>.Instance.LoadResourceNotify += this.OnLoadRes;

        // The error event shares the success handler, so a failed technology request still
        // advances the chain instead of stalling it.
        this.AddEventHandler(SocialityEvent.SocialityTechnologyRequest.ToString(), SocialityTechnologyDataHandle);
        this.AddEventHandler(SocialityEvent.SocialityTechnologyRequestError.ToString(), SocialityTechnologyDataHandle);
        this.AddEventHandler(SocialityEvent.SocialityInfoRequest.ToString(), SocialityInfoDataHandle);
        this.AddEventHandler(VIPDataEvent.WeekGoodsResponse.ToString(), WeekGoodsResponseHandle);
        this.AddEventHandler(GuideDataEvent.GetGuideData.ToString(), GuideDataHandle);
        this.AddEventHandler(VIPDataEvent.VIPDataResponse.ToString(), VIPDataHandle);
        this.AddEventHandler(SignEvent.OpenSignDataResponse.ToString(), OpenSignDataHandle);
        this.AddEventHandler(AltarDataEvent.AltarDataResponse.ToString(), OpenAltarDataHandle);
        this.AddEventHandler(StageDataEvent.StageDataResponse.ToString(), StageDataHandle);
        this.AddEventHandler(MailEvent.MailDataResponse.ToString(), MailDataHandle);
        this.AddEventHandler(TaskEvent.MainTaskDataResponse.ToString(), MainTaskDataHandle);
        this.AddEventHandler(TaskEvent.DailyTaskDataRespose.ToString(), DailyTaskDataHandle);
        this.AddEventHandler(BagDataEvent.BagDataResponse.ToString(), BagDataHandle);
        this.AddEventHandler(HeroDataEvent.HeroListDataResponse.ToString(), HeroListDataHandle);
        this.AddEventHandler(HeroDataEvent.ViewHandBookListResponse.ToString(), HandBookListHandle);
        this.AddEventHandler(RechargeActivitiesEvent.RechargeActivitiesInfoResponse.ToString(), ActivitiesHandle);
        this.AddEventHandler(FriendEvent.FriendListInfo.ToString(), FriendListHandle);
        this.AddEventHandler(FriendEvent.FriendApplyList.ToString(), FriendApplyListHandle);
    }

	/// <summary>
	/// Awake has already registered every response handler before StartRequestData sends the first
	/// request, so no response in the chain arrives unhandled.
	/// </summary>
	void Start () {
        NGUITools.AddChild(this.TextureParent, this.TexturePrefab);
        Singleton<GuideManager>.Instance.initManager();
        this.StartRequestData();
	}

    void BeginLoadRes() {
        this.fCurrentProgress = 0.0f;
    }

    /// <summary>
    /// Each asset progress report animates the bar from the previous report to the new one, then
    /// stores it for the next call.
    /// </summary>
    void OnLoadRes(float progress) {
        this.LoadingBar.slideTo(progress, timeInveral, this.fCurrentProgress);
        this.fCurrentProgress = progress;
    }

    void EndLoadRes() {
        this.TipLabel.text = string.Empty;
        Singleton<AssetsBundleManager>.Instance.BeginLoadResource -= this.BeginLoadRes;
        Singleton<AssetsBundleManager>.Instance.EndLoadResource -= this.EndLoadRes;
        Singleton<AssetsBundleManager>.Instance.LoadResourceNotify -= this.OnLoadRes;
    }

    void StartRequestData() {
        // Picks a random tip whose loadDescriptionID serves as the localization key, then starts
        // the chain with the technology request.
        this.TipLabel.text = Localization.Get(TipsDataStore.getRandomTip().loadDescriptionID.ToString());
        SocialityTechnologyData.RequestTechnology();
    }

    void SocialityTechnologyDataHandle(params object[] args){
        this.LoadingBar.slideTo((loadInfoCount - 16) / loadInfoCount, timeInveral, (loadInfoCount - 17) / loadInfoCount);
        SocialityInfoData.RequestSocialityInfo();
    }

    void SocialityInfoDataHandle(params object[] args) {
        this.LoadingBar.slideTo((loadInfoCount - 15) / loadInfoCount, timeInveral, (loadInfoCount - 16) / loadInfoCount);
        // When function 76 is closed, the week-goods step is skipped and the guide request goes
        // next; GuideDataHandle then starts its slide at 3/17 although the bar only reached 2/17.
        if (FunctionDataStore.isFunctionOpen(76))
        {
            WeekGoodsData.RequestWeekGoodsData();
        }
        else
        {
            GuideData.RequestGuideFinishList();
        }
    }

    void WeekGoodsResponseHandle(params object[] args)
    {
        this.LoadingBar.slideTo((loadInfoCount - 14) / loadInfoCount, timeInveral, (loadInfoCount - 15) / loadInfoCount);
        GuideData.RequestGuideFinishList();
    }

    void GuideDataHandle(params object[] args) {
        this.LoadingBar.slideTo((loadInfoCount - 13) / loadInfoCount, timeInveral, (loadInfoCount - 14) / loadInfoCount);
        VIPData.RequestData();
    }

    void VIPDataHandle(params object[] args) {
        this.LoadingBar.slideTo((loadInfoCount - 12) / loadInfoCount, timeInveral, (loadInfoCount - 13) / loadInfoCount);
        OpenSignData.RequestOpenSignData();
    }

    void OpenSignDataHandle(params object[] args)
    {
        this.LoadingBar.slideTo((loadInfoCount - 11) / loadInfoCount, timeInveral, (loadInfoCount - 12) / loadInfoCount);
        OpenAltarData.RequestOpenAltarData();
    }

    void OpenAltarDataHandle(params object[] args) {
        this.LoadingBar.slideTo((loadInfoCount - 10) / loadInfoCount, timeInveral, (loadInfoCount - 11) / loadInfoCount);
        StageData.RequestStageData();
    }

    void StageDataHandle(params object[] args) {
        this.LoadingBar.slideTo((loadInfoCount - 9) / loadInfoCount, timeInveral, (loadInfoCount - 10) / loadInfoCount);
        OpenMailData.RequestMailData();
    }

    void MailDataHandle(params object[] args)
    {
        this.LoadingBar.slideTo((loadInfoCount - 8) / loadInfoCount, timeInveral, (loadInfoCount - 9) / loadInfoCount);
        MainTaskData.RequestMainTaskData();
    }

    void MainTaskDataHandle(params object[] args) {
        this.LoadingBar.slideTo((loadInfoCount - 7) / loadInfoCount, timeInveral, (loadInfoCount - 8) / loadInfoCount);
        DailyTaskData.RequestDailyTaskData();
    }

    void DailyTaskDataHandle(params object[] args) {
        this.LoadingBar.slideTo((loadInfoCount - 6) / loadInfoCount, timeInveral, (loadInfoCount - 7) / loadInfoCount);
        BagData.RequestBagData();
    }

    void BagDataHandle(params object[] args) {
        this.LoadingBar.slideTo((loadInfoCount - 5) / loadInfoCount, timeInveral, (loadInfoCount - 6) / loadInfoCount);
        HeroCardData.requestHeroListData();
    }

    void HeroListDataHandle(params object[] args) {
        this.LoadingBar.slideTo((loadInfoCount - 4) / loadInfoCount, timeInveral, (loadInfoCount - 5) / loadInfoCount);
        ViewHandBookData.requestViewHandBook();
    }

    void HandBookListHandle(params object[] args) {
        this.LoadingBar.slideTo((loadInfoCount - 3) / loadInfoCount, timeInveral, (loadInfoCount - 4) / loadInfoCount);
        ActivitiesInfoData.RequestActivitiesData();
    }

    void ActivitiesHandle(params object[] args) {
        this.LoadingBar.slideTo((loadInfoCount - 2) / loadInfoCount, timeInveral, (loadInfoCount - 3) / loadInfoCount);
        FriendListInfoData.RequestFriendListData();
    }

    void FriendListHandle(params object[] args) {
        this.LoadingBar.slideTo((loadInfoCount - 1) / loadInfoCount, timeInveral, (loadInfoCount - 2) / loadInfoCount);
        FriendApplyListData.RequestFriendListData();
    }

    void FriendApplyListHandle(params object[] args)
    {
        // Last link in the chain: the friend-apply response moves no bar and hands off to the
        // coroutine by name.
        this.StartCoroutine("RequestDataOver");
    }

    protected IEnumerator RequestDataOver()
    {
        // The flag is set before the 0.1 s wait, so it is already true during the wait, before the
        // backgrounds load and the state changes.
        Singleton<DataManager>.Instance.hasLoadedNetData = true;
        yield return new WaitForSeconds(0.1f);
        Singleton<ModelInstanceMgr>.Instance.loadAllBackground();
        // The check on guide 999 decides whether to play the story; it is then forced off when
        // needControlLogo is set and HeroShow.txt is missing from DownloadManager.DocumentPath.
        GameCore.singleTon().playStory = Singleton<GuideManager>.Instance.CheckGuideSimple(999);
        if (GameConfig.Instance.needControlLogo && (!System.IO.File.Exists(DownloadManager.DocumentPath + "HeroShow.txt")))
        {
            GameCore.singleTon().playStory = false;
        }
        // With the story on, the next state is ShowBattleMapState; otherwise it is WorldMapState.
        if (GameCore.singleTon().playStory)
        {
            //关卡展示
            Singleton<GameStateManager>.Instance.changeState(GameStateType.ShowBattleMapState);
        }
        else
        {
            Singleton<GameStateManager>.Instance.changeState(GameStateType.WorldMapState);
        }
    }
}
