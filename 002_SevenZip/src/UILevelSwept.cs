/*
 * Shows the result of a sweep: the experience and gold gained, then the item rewards appearing one
 * by one in two grids. OnOpen reads a SweptResultUIData from args[0], fills the labels, merges
 * repeated item entries into two dictionaries and starts two coroutines that each add one itemPref
 * cell every 0.2 seconds. Spawned cells are tracked in mInstanceList so Clear, run on open and on
 * close, can destroy them and empty the dictionaries. Closing plays the scale tween in reverse and
 * closes the window when it finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UILevelSwept : UIDialog
{
    [SerializeField]
    private UILabel expLabel;
    [SerializeField]
    private UILabel goldLabel;
    [SerializeField]
    private UILabel extraGoldLabel;
    [SerializeField]
    private UIPanel ItemRewardPanel;
    [SerializeField]
    private UIGrid levelRewardsGrid;
    [SerializeField]
    private UIGrid otherRewardsGrid;
    [SerializeField]
    private UIScrollView scrollView;
    [SerializeField]
    private GameObject expPart;
    [SerializeField]
    private GameObject extraGoldPart;
    [SerializeField]
    private GameObject itemPref;

    private SweptResultUIData uiData;

    private List<UISweptItem> mInstanceList = new List<UISweptItem>();

    public TweenScale mTweenScale;

    /// <summary>
    /// Item id to summed count, one map for level drops and one for other drops; delayOpen fills
    /// them and the two coroutines read them.
    /// </summary>
    private Dictionary<int, int> mGetLevelItems = new Dictionary<int, int>();
    private Dictionary<int, int> mGetOtherItems = new Dictionary<int, int>();

    protected override void OnOpen(params object[] args)
    {
        // Clear runs first so counts and cells from an earlier opening are not added to this one.
        Clear();
        // Keeps the reward panel drawn one depth above this dialog's own panel.
        ItemRewardPanel.depth = myPanel.depth + 1;
        uiData = (SweptResultUIData)args[0];
        expLabel.text = string.Format("+{0}",uiData.mSweptStageData.GainExp);
        goldLabel.text = string.Format("+{0}",uiData.mSweptStageData.GainGold);
        extraGoldLabel.text = string.Format("+{0}", uiData.mSweptStageData.extraGold);
        // Exactly one of the two parts is active: the experience part when GainExp is positive,
        // otherwise the extra gold part.
        expPart.SetActive(uiData.mSweptStageData.GainExp > 0);
        extraGoldPart.SetActive(uiData.mSweptStageData.GainExp <= 0);
        delayOpen();
        // Clearing onFinished removes any CloseWindow callback set by OnCloseButton, so playing
        // forward does not close the dialog.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    private void delayOpen()
    {
        // Only Item-type resources are kept, and repeated ids are summed, e.g. entries (7, 2) and
        // (7, 3) become one cell for id 7 with count 5.
        foreach (ResourceData data in uiData.mSweptStageData.levelItems)
        {
            if (data.Type == ResourceType.Item)
            {
                if (mGetLevelItems.ContainsKey(data.Value1))
                {
                    mGetLevelItems[data.Value1] += data.Value2;
                }
                else
                {
                    mGetLevelItems.Add(data.Value1, data.Value2);
                }
            }
        }
        foreach (ItemData data1 in uiData.mSweptStageData.otherItems)
        {
            if (mGetOtherItems.ContainsKey(data1.itemId))
            {
                mGetOtherItems[data1.itemId] += data1.itemCount;
            }
            else
            {
                mGetOtherItems.Add(data1.itemId, data1.itemCount);
            }
        }
        // Both coroutines run side by side, so the two grids fill at the same time.
        StartCoroutine("PlayRewardItemAnimation");
        StartCoroutine("PlayOtherItemAnimation");
    }

    protected override void OnClose()
    {
        Clear();
    }

    private void Clear()
    {
        mGetLevelItems.Clear();
        mGetOtherItems.Clear();
        foreach (UISweptItem tItem in mInstanceList)
        {
            Destroy(tItem.gameObject);
        }
        mInstanceList.Clear();
    }

    IEnumerator PlayRewardItemAnimation()
    {
        foreach (KeyValuePair<int, int> pair in mGetLevelItems)
        {
            GameObject tObject = NGUITools.AddChild(levelRewardsGrid.gameObject, itemPref);
            UISweptItem tReward = tObject.GetComponent<UISweptItem>();
            tReward.SetItem(pair.Key, pair.Value);
            mInstanceList.Add(tReward);
            levelRewardsGrid.Reposition();
            // Each cell appears 0.2 seconds after the previous one, and the grid is repositioned
            // after every addition.
            yield return new WaitForSeconds(0.2f);
        }
    }

    IEnumerator PlayOtherItemAnimation()
    {
        foreach (KeyValuePair<int, int> pair in mGetOtherItems)
        {
            GameObject tObject = NGUITools.AddChild(otherRewardsGrid.gameObject, itemPref);
            UISweptItem tOhter = tObject.GetComponent<UISweptItem>();
            tOhter.SetItem(pair.Key, pair.Value);
            mInstanceList.Add(tOhter);
            otherRewardsGrid.Reposition();
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void OnCloseButton()
    {
        // The window closes only once the reverse tween has finished.
        mTweenScale.SetOnFinished(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }
}
