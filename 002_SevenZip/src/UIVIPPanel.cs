/*
 * Pages through VIP privilege levels. It acts as the delegate of a PageTableView, builds one
 * privilege item per page from VIPDataStore, and turns pages on swipes or button calls. When
 * enabled, or when VIP data changes, it reloads the table at the page after the player's VIP
 * level.
 */
using UnityEngine;

public class UIVIPPanel : MonoNotifier, PageTableViewDelegate {
    VIPDataStore vipDataStore;
    public PageTableView stagePageControll;
    public GameObject arrowLeft;
    public GameObject arrowRight;

    void Start()
    {
        vipDataStore = Singleton<DataManager>.Instance.getDataStore<VIPDataStore>();
    }

    void OnEnable()
    {
        FingerGestures.OnSwipe += OnSwipeEvent;

        AddEventHandler(VIPDataEvent.VIPDataUpdate.ToString(), DataUpdate);
        DataUpdate();
    }

    private void DataUpdate(params object[] objs)
    {
        stagePageControll.setDelegate(this, 998, 1, 1);
        // Page index is vipLevel + 1, so VIP 0 opens page 1, which finishLoad treats as the first
        // page.
        stagePageControll.currentPageIndex = PlayerDetailData.getCurrent().vipLevel+1;
        stagePageControll.reloadData();
    }

    void OnDisable()
    {
        FingerGestures.OnSwipe -= OnSwipeEvent;

        RemoveEventHandler(VIPDataEvent.VIPDataUpdate.ToString(), DataUpdate);
    }
#region PageTableView函数

    public int numberOfCellInTableView(PageTableView pPageTable)
    {
        // OnEnable runs before Start, so the table may ask for the count before Start has set the
        // field; fetching here sets it first.
        vipDataStore = Singleton<DataManager>.Instance.getDataStore<VIPDataStore>();
        int i = vipDataStore.count;
        return i;
    }

    public PageTableViewCell configCellAtIndex(PageTableView pPageTable, int pIndex)
    {
        VIPMetadata meta = vipDataStore.getMetadataWithIndex(pIndex);
        if (meta == null)
        {
            return null;
        }

        // Each page instantiates the privilege prefab from Resources under the table. Indices
        // without metadata return null.
        GameObject obj = Instantiate(Resources.Load("UIs/VIP&Recharge/VIPPrivilegeItem")) as GameObject;
        obj.transform.parent = pPageTable.transform;
        obj.transform.localPosition = Vector3.zero;

        VIPPrivilegeItem cell = obj.GetComponent<VIPPrivilegeItem>();
        cell.Init(meta);

        return obj.GetComponent<PageTableViewCell>();
    }

    /// <summary>
    /// The left arrow hides on page 1 or lower, and the right arrow once the index reaches the
    /// store count.
    /// </summary>
    public void finishLoad(PageTableView pPageTable, int pNullCount)
    {
        if (pPageTable.currentPageIndex <= 1)
            arrowLeft.SetActive(false);
        else
            arrowLeft.SetActive(true);

        if (pPageTable.currentPageIndex >= vipDataStore.count)
            arrowRight.SetActive(false);
        else
            arrowRight.SetActive(true);
    }
#endregion

#region 滑动翻页
    private void OnSwipeEvent(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        // A right swipe goes back and a left swipe goes forward; other directions are ignored.
        switch (direction)
        {
            case FingerGestures.SwipeDirection.Right:
                Previous();
                break;
            case FingerGestures.SwipeDirection.Left:
                Next();
                break;
        }
    }
    public void Next()
    {
        stagePageControll.nextPage();
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.PageTurn);
    }
    public void Previous()
    {
        stagePageControll.lastPage();
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.PageTurn);
    }
#endregion
}
