/*
 * Builds the announcement window. On open it reads ShowAnnounceData and throws away the old rows.
 * It then adds one AnnounceItem per entry and routes each row's click to OnItemClick. A click, the
 * first entry on open and one deferred pass in Update all go through RefreshRightGroup, which
 * fills the detail labels and stacks Remark and TimePrompt under Content. mCurrentAnnouceId holds
 * the entry being shown, so the deferred pass redraws that same entry. Opening plays the scale
 * tween forward, and the close button plays it backward and closes the window when it ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnnouncePanel : UIWindow 
{
	public TweenScale mTweenScale;
	
	public UIGrid  mGrid;

    public UIPanel mScrollPanel;
	
	public UIPanel mRightPanel;
	
	public UIScrollView RightScrollPanel;
	
	public UILabel  Title;
	
	public UILabel  Content;
	
	public UILabel TimePrompt;
	
	public UILabel Remark;
	private GameObject mAnnounceItemPref;

    private ShowAnnounceData mShowAnnounceData;

    private List<AnnounceItem> mInstanceList;
	
	private int mCurrentAnnouceId; 
	
	private bool bRefresh;
	
	public override void Init()
	{
		mAnnounceItemPref = (GameObject)Resources.Load("UIs/Announce/AnnounceItem");

        mInstanceList = new List<AnnounceItem>();
	}

	protected override void OnOpen (params object[] args)
	{
		// Both child panels sit at depth 251, one above the window, so the list and the detail
		// draw over it.
		myPanel.depth = 250;

        mShowAnnounceData = Singleton<DataManager>.Instance.getData<ShowAnnounceData>();

		mScrollPanel.depth = myPanel.depth + 1;

        mRightPanel.depth = myPanel.depth + 1;

        // Rows from an earlier open may remain, so they are destroyed before the list is rebuilt
        // from the current data.
        foreach (AnnounceItem tItem in mInstanceList)
        {
            Destroy(tItem.gameObject);
        }

        mInstanceList.Clear();

        for (int i = 0; i < mShowAnnounceData.announceDataList.Count; i++)
        {
            GameObject AnnounceItemInstance = NGUITools.AddChild(mGrid.gameObject, mAnnounceItemPref);

            AnnounceItem tAnnounceItem = AnnounceItemInstance.GetComponent<AnnounceItem>();

            tAnnounceItem.InitItem(mShowAnnounceData.announceDataList[i]);

            tAnnounceItem.ButtonEvent = OnItemClick;

            mInstanceList.Add(tAnnounceItem);
        }

        mGrid.repositionNow = true;

        mScrollPanel.GetComponent<UIScrollView>().ResetPosition();

        RightScrollPanel.ResetPosition();

        // With an empty list nothing is selected, and the detail keeps whatever it showed before.
        if (mShowAnnounceData.announceDataList.Count > 0)
        { 
            mCurrentAnnouceId = mShowAnnounceData.announceDataList[0].AnnounceId;

            RefreshRightGroup(mCurrentAnnouceId);
        }
		
		// Clearing onFinished removes the CloseWindow handler that a previous close added, so the
		// opening tween does not close the window when it ends.
		mTweenScale.onFinished.Clear();

        mTweenScale.PlayForward();
		
		// Reset here so that Update runs RefreshRightGroup once more, a frame later, for the
		// current id.
		bRefresh = false;
	}
	
	protected override void OnClose ()
	{
	    foreach (AnnounceItem tItem in mInstanceList)
		{
			Destroy(tItem.gameObject);
		}
		
		mInstanceList.Clear();
	}
	
	private void OnItemClick(int tAnnounceId)
	{
		mCurrentAnnouceId = tAnnounceId;
		RefreshRightGroup(tAnnounceId);
	}
	
	private void RefreshRightGroup(int tAnnounceId)
	{
        // An id with no matching entry leaves every label as it was.
        AnnounceData tData = (AnnounceData)mShowAnnounceData.announceDataList.Find(p=>p.AnnounceId == tAnnounceId);

        if (tData == null)
            return;
        
		Title.text = tData.Title;
		
		Content.text = tData.Content;
		
		Remark.text  = tData.Remark;
		
		TimePrompt.text = tData.TimePrompt;

        Bounds ContentBounds = NGUIMath.CalculateRelativeWidgetBounds(Content.transform);
		
		// Remark goes below Content by Content's measured height, cut to whole units. For example,
		// Content at y=-20 with a height of 130.6 puts Remark at y=-150.
		Remark.transform.localPosition = new Vector3(Remark.transform.localPosition.x, Content.transform.localPosition.y - (int)ContentBounds.size.y, Remark.transform.localPosition.z);

        Bounds RemarkBounds = NGUIMath.CalculateRelativeWidgetBounds(Remark.transform);
		
		// TimePrompt is stacked under Remark in the same way.
		TimePrompt.transform.localPosition = new Vector3(TimePrompt.transform.localPosition.x, Remark.transform.localPosition.y -  (int)RemarkBounds.size.y, TimePrompt.transform.localPosition.z);
		
		RightScrollPanel.ResetPosition();
	}
	
	public void OnCloseButton()
	{
        // CloseWindow runs only after the reverse tween finishes.
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));

        mTweenScale.PlayReverse();
	}
	
	void Update()
	{
		// This runs once per open, on the first Update after OnOpen, with labels filled on the
		// previous frame.
		if (!bRefresh)
		{
			bRefresh = true;
			
			RefreshRightGroup(mCurrentAnnouceId);
		}
	}
    
}
