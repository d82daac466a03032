/*
 * Keeps the main-castle red-dot badges in step with each feature's data. Awake subscribes
 * RefreshTips to the MainCastleUIEvent.RefreshTips notifier event, which WorldUI.initWorldUI
 * raises. Each refresh reads flags and counts from the data classes and toggles the matching
 * sprite.
 */
using UnityEngine;

/// <summary>
/// 点去之后重新计算，放置顶栏获取数据的地方
/// </summary>
public class RedPointUI : MonoNotifier {

    public UISprite RootTips;//主城大厅上红点的根节点
    public UISprite mailTips;
    public UISprite dailyTaskTips;
    public UISprite mainTaskTips;
    public UISprite signTips;
    public UISprite EquipTips;
    public UISprite HandBookTips;
    public UISprite AltarTips;
    public UISprite ActivitiesTips;
    public UISprite FriendTips;

    private void Awake()
    {
        AddEventHandler(MainCastleUIEvent.RefreshTips.ToString(), RefreshTips);
    }

    //刷新所有按钮
    public void RefreshTips(params object[] args)
    {
		// Before login nothing is read, and every badge keeps its previous visibility.
		if (!Singleton<GameStateManager>.Instance.isLogined) {
			return;
		}

        dailyTaskTips.gameObject.SetActive(DailyTaskData.mShowPoint);
        mainTaskTips.gameObject.SetActive(MainTaskData.mShowPoint);
        mailTips.gameObject.SetActive(OpenMailData.mShowPoint);
        signTips.gameObject.SetActive(OpenSignData.bShowTips());
        EquipTips.gameObject.SetActive(HeroCardData.ShowTips());
        HandBookTips.gameObject.SetActive(ViewHandBookData.BShowHandBookTips());
        AltarTips.gameObject.SetActive(OpenAltarData.bShowTips());
        ActivitiesTips.gameObject.SetActive(ActivitiesInfoData.bAllShowRedPoint());
        mainTaskTips.gameObject.SetActive(MainTaskData.mShowPoint);
        dailyTaskTips.gameObject.SetActive(DailyTaskData.mShowPoint);
        mailTips.gameObject.SetActive(OpenMailData.mShowPoint);
        // The friend badge shows only while at least one friend application is pending.
        FriendTips.gameObject.SetActive(FriendApplyListData.GetApplyCount()>0);


        //主城的红点根节点
        bool bRootShow = dailyTaskTips.gameObject.activeSelf || mainTaskTips.gameObject.activeSelf
            || HandBookTips.gameObject.activeSelf
            || FriendTips.gameObject.activeSelf;
        // The root badge depends only on the daily task, main task, handbook and friend badges. It
        // reads their activeSelf after they are set above, so it must stay after those calls.
        RootTips.gameObject.SetActive(bRootShow);
    }

}
