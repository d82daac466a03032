/*
 * Base class for the activity detail panels that RechargeActivitiesPanel creates and switches
 * between. Awake loads four shared prefabs that callers fetch through the getters. InitPanel
 * records the activity id and the owning window, and subclasses override InitPanel and
 * RefreshPanel to add their own behaviour.
 */
using System.Security;
using System.Security.Cryptography;
using UnityEngine;

public class UIActivitiesRefreshPanel : MonoNotifier
{
    protected int mActivityID ;
    protected RechargeActivitiesPanel mParentPanel;

    protected GameObject mGiftPrefab;
    protected GameObject mModelGiftPrefab ;
    private GameObject mScrollItemPrefab;
    private GameObject mTopGiftPrefab;

    void Awake()
    {
        mGiftPrefab = Resources.Load("UIs/RechargeActivities/RechargeActivitiesGift") as GameObject;
        mModelGiftPrefab = Resources.Load("UIs/RechargeActivities/ModelGiftItem") as GameObject;
        mScrollItemPrefab = Resources.Load("UIs/RechargeActivities/RechargeActivitiesItem") as GameObject;
        mTopGiftPrefab = Resources.Load("UIs/RechargeActivities/TopModelGiftItem") as GameObject;
    }


    /// <summary>
    /// The base stores only the activity id and the parent window. An override that skips the base
    /// call leaves mActivityID and mParentPanel unset.
    /// </summary>
    public virtual void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
    {
        mActivityID = pActivityID;
        mParentPanel = pParentWnd;
    }

    /// <summary>
    /// Empty in the base class, so calling it on an instance that does not override it has no
    /// effect.
    /// </summary>
    public virtual void RefreshPanel()
    {
    }

    /// <summary>
    /// Returns the scroll item prefab, which Awake loads from
    /// UIs/RechargeActivities/RechargeActivitiesItem.
    /// </summary>
    public GameObject GetListPrefabObj()
    {
        return mScrollItemPrefab;
    }

    public GameObject GetModelGiftPref()
    {
        return mModelGiftPrefab;
    }

    public GameObject GetTopItemGiftPref()
    {
        return mTopGiftPrefab;
    }

    public GameObject GetGiftPrefabObj()
    {
        return mGiftPrefab;
    }


}
