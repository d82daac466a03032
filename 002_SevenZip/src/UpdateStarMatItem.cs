/*
 * One material slot in the star-up panel, filled in one of three ways: Init for a plain item with
 * owned/needed counts, InitDebris for the hero's own shards, and InitUniverDebris for item
 * 20000207. Each sets mItemId, which a click passes to ClickEvent before a press effect is shown
 * on the icon.
 */
using System.Linq;
using UnityEngine;
public class UpdateStarMatItem : MonoBehaviour
{
    public ItemIconNormal IconView;
    public UILabel Count;
    private int mItemId;

    public EventWithOneArg<int> ClickEvent;

    private GameObject mPushIconEffPref;
    private GameObject mPushIconEffInstance;

    private void Awake()
    {
        mPushIconEffPref = (GameObject) Resources.Load("UIs/Effect/UIeff/PushIcon_eff");
    }

    public void Init(int itemId,int needCount)
    {
        mItemId = itemId;
        IconView.InitItemIcon(itemId,false);
        int myCount = BagData.GetItemCount(itemId);
        // For example, 6 owned of 10 needed shows "6/10" in red; 10 or more shows green.
        Count.text = myCount < needCount ? Tools.ChangeColor(myCount.ToString()+"/"+needCount.ToString(),TextColor.Red) : Tools.ChangeColor(myCount.ToString() + "/" + needCount.ToString(),TextColor.Green);
    }

    public void InitDebris(int heroId, int needCount)
    {
        int heroDebrisId = HeroDataStore.getDataByHeroID(heroId).heroDebrisID;
        IconView.InitItemIcon(heroDebrisId, false);
        mItemId = heroDebrisId;
        int ownHeroDebrisCount = BagData.GetItemCount(heroDebrisId);
        int ownUniversalDebrisCount = BagData.GetItemCount(20000207);
        string contents = string.Empty;
        // The text counts only the hero's own shards, but the colour also allows item 20000207 up
        // to half the need, rounded down. So 6 own, 8 of the other item and a need of 10 give 6 +
        // 5 = 11 and a green "6/10".
        bool bDebrisOk = (ownHeroDebrisCount + Mathf.Min(ownUniversalDebrisCount, needCount / 2)) >= needCount;      
        contents = bDebrisOk ? Tools.ChangeColor(ownHeroDebrisCount.ToString() + "/" + needCount.ToString(), TextColor.Green) : Tools.ChangeColor(ownHeroDebrisCount.ToString() + "/" + needCount.ToString(), TextColor.Red);
        Count.text = contents;
    }

    /// <summary>
    /// 獲取萬能碎片信息時需要考慮3個因素 1:目標英雄碎片，剩餘數量 2:萬能碎片剩餘數量 3:目標星級需求英雄碎片數量
    /// </summary>
    /// <param name="pOwnHeroCount">持有本英雄碎片數目</param>
    /// <param name="pNeedCount">(目標星級）需要英雄碎片數目</param>
    public void InitUniverDebris(int pOwnHeroCount, int pNeedCount, bool bHeroMax = true)
    {
        mItemId = 20000207;  
        IconView.InitItemIcon(20000207,false);
        int ownUniversalDebrisCount = BagData.GetItemCount(20000207); 
        string contents = string.Empty;
        // When true, the number is limited to the shortfall: need 10, own 6 and 3 held gives
        // min(4, 3, 5) = 3. Owning 10 or more shows 0.
        if (bHeroMax)
        { 
            if (pOwnHeroCount >= pNeedCount)
            {
                contents = Tools.ChangeColor(Localization.Get("CanUse"), TextColor.Green) +
                           Tools.ChangeColor(0.ToString(), TextColor.Yellow);
            }
            else
            {
                int number = Mathf.Min(pNeedCount - pOwnHeroCount, ownUniversalDebrisCount, pNeedCount / 2);

                contents = Tools.ChangeColor(Localization.Get("CanUse"), TextColor.Green) +
                           Tools.ChangeColor(number.ToString(), TextColor.Yellow);
            }  
            Count.text = contents;
        }
        else
        {
            // When false, the shortfall is ignored: 3 held and need 10 gives min(3, 5) = 3, while
            // 8 held gives 5.
            int number = Mathf.Min(ownUniversalDebrisCount, pNeedCount / 2);
            contents = Tools.ChangeColor(Localization.Get("CanUse"), TextColor.Green) +
                      Tools.ChangeColor(number.ToString(), TextColor.Yellow);
            Count.text = contents;
        }    
    }

    public void OnDisable()
    {
        if (mPushIconEffInstance != null)
            GameObject.Destroy(mPushIconEffInstance);
    }

    public void OnClickButton()
    {
        if (ClickEvent != null)
        {
            // The effect is replaced rather than added, so at most one instance exists; OnDisable
            // removes it.
            ClickEvent(mItemId);

            if(mPushIconEffInstance != null)
                GameObject.Destroy(mPushIconEffInstance);

            mPushIconEffInstance = NGUITools.AddChild(IconView.gameObject, mPushIconEffPref);
        }
    }
}
