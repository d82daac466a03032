using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Treasure shop card show: deals the cards of the entry (or reset) reply one by one, draws with
/// the draw button (the server picks the slot; the drawn card is taken off the table), deals anew
/// with the reset button, and hands back to the shop through mQuitCardShow.
/// </summary>
public class TreasuryCardShowGroup : MonoNotifier
{
    public UIGrid mGrid;
    public GameObject mCardPref;

    /// <summary>
    /// Seconds between two dealt cards.
    /// </summary>
    public float mShowInterval = 0.2f;

    public EventWithParams mQuitCardShow;

    private List<GameObject> mInstanceList = new List<GameObject>();
    private Dictionary<int, GameObject> mSlotCards = new Dictionary<int, GameObject>();

    /// <summary>
    /// Counts the deals, so a deal still running (StartShow's runs on the shop panel) stops once
    /// a reset deals anew.
    /// </summary>
    private int mDealCount = 0;

    void OnEnable()
    {
        AddEventHandler(ShopEvent.BuyElfTreasures.ToString(), BuyElfTreasuresHandle);
        AddEventHandler(ShopEvent.ResetElfTreasures.ToString(), ResetElfTreasuresHandle);
    }

    void OnDisable()
    {
        RemoveEventHandler(ShopEvent.BuyElfTreasures.ToString(), BuyElfTreasuresHandle);
        RemoveEventHandler(ShopEvent.ResetElfTreasures.ToString(), ResetElfTreasuresHandle);
    }

    /// <summary>
    /// Shows the group at once and deals the cards of the stored entry reply as the caller runs
    /// the returned coroutine.
    /// </summary>
    public IEnumerator StartShow()
    {
        gameObject.SetActive(true);
        return ShowCards(EnterElfTreasuresData.GetCurrent().ShopCardList);
    }

    private IEnumerator ShowCards(List<ShopCardInfo> pCards)
    {
        int tDeal = ++mDealCount;
        mSlotCards.Clear();
        foreach (GameObject card in mInstanceList)
        {
            card.SetActive(false);
        }
        for (int i = mInstanceList.Count; i < pCards.Count; i++)
        {
            GameObject card = NGUITools.AddChild(mGrid.gameObject, mCardPref);
            card.SetActive(false);
            mInstanceList.Add(card);
        }
        for (int i = 0; i < pCards.Count && tDeal == mDealCount; i++)
        {
            GameObject card = mInstanceList[i];
            card.SetActive(true);
            card.GetComponent<TreasuryItem>().InitItem(pCards[i].CardItemData.Value1, pCards[i].CardItemData.Value2);
            mSlotCards[pCards[i].mSlotIndex] = card;
            mGrid.Reposition();
            yield return new WaitForSeconds(mShowInterval);
        }
    }

    public void OnDrawBtn()
    {
        BuyElfTreasuresData.RequestData();
    }

    public void OnResetBtn()
    {
        ResetElfTreasuresData.RequestData();
    }

    public void OnQuitBtn()
    {
        if (mQuitCardShow != null)
        {
            mQuitCardShow();
        }
    }

    void BuyElfTreasuresHandle(params object[] args)
    {
        // The drawn card is hidden without a reposition, so the others keep their places.
        GameObject card;
        if (mSlotCards.TryGetValue(BuyElfTreasuresData.GetCurrent().mSlot, out card))
        {
            card.SetActive(false);
            mSlotCards.Remove(BuyElfTreasuresData.GetCurrent().mSlot);
        }
    }

    void ResetElfTreasuresHandle(params object[] args)
    {
        StartCoroutine(ShowCards(Singleton<DataManager>.Instance.getData<ResetElfTreasuresData>().ShopCardList));
    }
}
