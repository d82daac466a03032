/*
 * Window for choosing between two technology categories; the two buttons open the technology
 * window with argument 0 or 1. Opening sets the single-resource display to ResourceType.None,
 * requests technology data and opens the wait dialog. Regaining focus repeats the resource
 * setting, and closing restores the resource bar. While the window is enabled, all three
 * technology request events call RefreshTech, which reloads the cached data from DataManager.
 */
using UnityEngine;

public class SocialityTechnologySelectWnd : UIWindow
{
    private SocialityTechnologyData mData;
    
    void OnEnable()
    {
        // Handlers are added in OnEnable and removed in OnDisable so they follow the window's
        // active state; both lists must name the same events and handler.
        AddEventHandler(SocialityEvent.SocialityTechnologyRequest.ToString(), RefreshTech);
        AddEventHandler(SocialityEvent.SocialityTechnologyLearnRequest.ToString(), RefreshTech);
        AddEventHandler(SocialityEvent.SocialityTechnologyResearchRequest.ToString(), RefreshTech);
    }

    void OnDisable()
    {
        RemoveEventHandler(SocialityEvent.SocialityTechnologyRequest.ToString(), RefreshTech);
        RemoveEventHandler(SocialityEvent.SocialityTechnologyLearnRequest.ToString(), RefreshTech);
        RemoveEventHandler(SocialityEvent.SocialityTechnologyResearchRequest.ToString(), RefreshTech);
    }

    protected override void OnOpen(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
        RequestData();
    }

    protected override void OnClose()
    {
        // Undoes the ShowSingleResource call made in OnOpen and OnFocusIn.
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
    }

    protected override void OnFocusIn()
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
    }

    public void RefreshTech(params object[] args)
    {
        mData = Singleton<DataManager>.Instance.getData<SocialityTechnologyData>();
        if (mData != null)
        {

        }
    }

    void RequestData()
    {
        // The request is sent first, then the wait dialog is opened on top of this window.
        SocialityTechnologyData.RequestTechnology();
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public void OnClickHero()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityTechnology, 0);
    }

    public void OnClickTerritory()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityTechnology, 1);
    }

    public void OnClickClose()
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.SocialityTechnologySelect, true);
    }
}
