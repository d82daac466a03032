/*
 * Shows a queue of ads from the ad data store, one at a time, and acts on a tap of the shown ad.
 * ADItem displays an ad's picture, taken from the data manager's picture cache or from a default
 * texture. On click it either opens a game function or opens a URL. ActivitiesTipPanel shows the
 * entry at mIndex when opened and moves to the next entry on each close press. After the last
 * entry it closes and starts over. It also acts as a PageTableView delegate: it builds one ADItem
 * cell per ad, shows or hides the page arrows, and turns swipes into page changes.
 */
using System;
using UnityEngine;

public class ADItem : MonoBehaviour
{
    private ADMetadata mMetadata;
    public UITexture mTexture;

    public void Init(ADMetadata pMetadata)
    {
        mMetadata = pMetadata;
        // A cached texture keyed by advertPicture is used when the cache exists and has that key.
        // A null cache or a missing key falls back to the default texture instead of throwing.
        if (Singleton<DataManager>.Instance.adPicDic != null && Singleton<DataManager>.Instance.adPicDic.ContainsKey(pMetadata.advertPicture))
        {
            mTexture.mainTexture = Singleton<DataManager>.Instance.adPicDic[pMetadata.advertPicture];
        }
        else
        {
            mTexture.mainTexture = ResourceLoader.loadADTexture("ADTextureDefault");
        }
    }

    public void OnButtonClick()
    {
        // advertType 1 treats advertConnect as a function ID. If the text does not parse as an
        // integer, nothing happens. Type 2 treats advertConnect as a URL. Any other type does
        // nothing.
        if (mMetadata.advertType == 1)
        {
            int activeID = 0;
            if (int.TryParse(mMetadata.advertConnect, out activeID))
            {
                // The activity ID is stored on the static field before the function opens, so the
                // opened function can read it. This panel then closes.
                RechargeActivitiesPanel.nCurrentShowActivityID = mMetadata.jumpCpinterface;
                Singleton<UIWindowManager>.Instance.worldUIInstance.openFunctionID(activeID);
                Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.ActivitiesTipPanel, false);
            }
        }
        else if (mMetadata.advertType == 2)
        {
            if (!string.IsNullOrEmpty(mMetadata.advertConnect))
            {
                Debug.Log("url:" + mMetadata.advertConnect);
                Application.OpenURL(mMetadata.advertConnect);
            }
        }
    }
}

public class ActivitiesTipPanel : UIWindow, PageTableViewDelegate
{
    public PageTableView stagePageControll;
    public GameObject arrowLeft;
    public GameObject arrowRight;

    public ADItem mADItem;

    private ADDataStore mADDataStore;
    /// <summary>
    /// Index into getAllAD() of the ad shown in mADItem. It survives between openings and returns
    /// to 0 only when the last ad is dismissed.
    /// </summary>
    private int mIndex = 0;

    protected override void OnOpen(params object[] args)
    {
        mADDataStore = Singleton<DataManager>.Instance.getDataStore<ADDataStore>();

        // An empty ad list makes this indexer throw, so at least one ad must exist when the panel
        // opens.
        ADMetadata mMetadata = mADDataStore.getAllAD()[mIndex];

        mADItem.Init(mMetadata);
    }

    void DataUpdate(params object[] objs)
    {
        // Rebuilds the pager from page 1, which makes it call numberOfCellInTableView and
        // configCellAtIndex again.
        stagePageControll.setDelegate(this, 660f, 1, 1);
        stagePageControll.currentPageIndex = 1;
        stagePageControll.reloadData();
    }

    void OnDisable()
    {
        // Detaches the swipe handler and the VIP data listener, so a disabled panel no longer
        // reacts to either.
        FingerGestures.OnSwipe -= OnSwipeEvent;
        RemoveEventHandler(VIPDataEvent.VIPDataUpdate.ToString(), DataUpdate);
    }

    private void OnSwipeEvent(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        if (direction == FingerGestures.SwipeDirection.Right)
        {
            Previous();
        }
        else if (direction == FingerGestures.SwipeDirection.Left)
        {
            Next();
        }
    }

    public int numberOfCellInTableView(PageTableView pPageTable)
    {
        return mADDataStore.getAllAD().Count;
    }

    public PageTableViewCell configCellAtIndex(PageTableView pPageTable, int pIndex)
    {
        // pIndex indexes the list directly. A null entry yields a null cell rather than an
        // instantiated item.
        ADMetadata mMetadata = mADDataStore.getAllAD()[pIndex];

        if (mMetadata == null)
        {
            return null;
        }

        // Each cell is a new instance of the ADItem prefab, parented to the pager with zero offset
        // and unit scale so that the pager positions it.
        GameObject item = Instantiate(Resources.Load("UIs/Announce/ADItem")) as GameObject;

        item.transform.parent = pPageTable.transform;

        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;

        ADItem itemWindow = item.GetComponent<ADItem>();
        itemWindow.Init(mMetadata);

        return item.GetComponent<PageTableViewCell>();
    }

    public void finishLoad(PageTableView pPageTable, int pNullCount)
    {
        // The page index is compared as 1-based. With 3 ads, page 1 hides the left arrow, page 3
        // hides the right arrow, and page 2 shows both.
        if (pPageTable.currentPageIndex <= 1)
        {
            arrowLeft.SetActive(false);
        }
        else
        {
            arrowLeft.SetActive(true);
        }

        if (pPageTable.currentPageIndex >= mADDataStore.getAllAD().Count)
        {
            arrowRight.SetActive(false);
        }
        else
        {
            arrowRight.SetActive(true);
        }
    }

    //下一页
    public void Next()
    {
        stagePageControll.nextPage();

        Singleton<SoundManager>.Instance.playerUISound(UISoundType.PageTurn);
    }

    //上一页
    public void Previous()
    {
        stagePageControll.lastPage();
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.PageTurn);
    }

    public void OnCloseButton()
    {
        // With 2 ads, the first press moves mIndex to 1 and shows the second ad. The second press
        // makes mIndex 2, resets it to 0 and closes the window, so the next opening starts at the
        // first ad.
        mIndex++;
        if (mIndex < mADDataStore.getAllAD().Count)
        {
            ADMetadata mMetadata = mADDataStore.getAllAD()[mIndex];

            mADItem.Init(mMetadata);
        }
        else
        {
            mIndex = 0;
            CloseWindow();
        }
    }
}
