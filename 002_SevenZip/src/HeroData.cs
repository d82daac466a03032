/*
 * Covers two server flows: the hero star upgrade and the hero handbook. The upgrade request
 * snapshots the hero's current properties into a static field before sending, and its parser
 * builds the upgraded card, gold and consumed items. The handbook reply is parsed into a list, and
 * every handbook helper reads the ViewHandBookData instance that DataManager stores.
 * AddNewHandBookData edits that stored list in place. The red-point checks combine ownership,
 * handbook membership and summon affordability, where affordability compares bag item counts and
 * player gold against CallHeroDataStore costs per summon tier.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 英雄升星&突破数据
/// </summary>
public class UpdateHeroStarData : BaseData
{

    public HeroCardUnitData CardUnitData;
    public List<ItemData> ItemDataList;
    public long Gold;

    /// <summary>
    /// Holds the hero's properties as they were just before the last upgrade request, and each
    /// request overwrites it.
    /// </summary>
    public static HeroPropertyConfig BeforeUpdateData;

    public static void requestUpdateHeroStarData(int heroId, int pModel)
    {
       SimpleJSON.JSONClass jsonNode = new SimpleJSON.JSONClass();
       jsonNode["heroId"] = heroId;
       jsonNode["mode"] = pModel;

       // Taken from the locally held card before sendData runs, so it reflects the state before
       // the upgrade.
       BeforeUpdateData = HeroPropertyConfig.configFromHeroCard(HeroCardData.getHeroCardUnitData(heroId));

       Singleton<NetworkManager>.Instance.sendData(2003, jsonNode);
       Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static UpdateHeroStarData parseUpdateHeroStarData(SimpleJSON.JSONNode pJsonNode)
    {
       UpdateHeroStarData data = new UpdateHeroStarData();

       data.CardUnitData = HeroCardUnitData.parseHeroCardUnitData(pJsonNode["heroData"]);

       // The gold value comes from the "golden" key through SimpleJSON's implicit numeric
       // conversion.
       data.Gold = pJsonNode["golden"];

       SimpleJSON.JSONArray arr = (SimpleJSON.JSONArray)pJsonNode["costItemList"];

       data.ItemDataList = new List<ItemData>();
       foreach (SimpleJSON.JSONNode node in arr)
       {
           data.ItemDataList.Add(ItemData.ParseJson(node));
       }

       return data;

    }
}

/// <summary>
/// 猎人手册
/// </summary>
public class ViewHandBookData:BaseData
{
    public List<HandBookData> handBookDataList;

    public static void requestViewHandBook()
    {
        // The handbook request carries no body, so null is passed.
        Singleton<NetworkManager>.Instance.sendData(2013, null);
    }

    public static ViewHandBookData parseHandBookListData(SimpleJSON.JSONNode pJsonNode)
    {
        ViewHandBookData data = new ViewHandBookData();

        SimpleJSON.JSONArray arr = (SimpleJSON.JSONArray)pJsonNode["handbookDataList"];
        data.handBookDataList = new List<HandBookData>();
        foreach (SimpleJSON.JSONNode node in arr)
        {
            data.handBookDataList.Add(HandBookData.ParseHandBookData(node));
        }

        return data;
    }

    //判断本地数据中是否包含heroId对应英雄
    public static bool BContainHero(int heroId)
    {
        // Returns false when no handbook data is stored yet. Otherwise it scans linearly and stops
        // at the first entry with this heroId.
        ViewHandBookData data = Singleton<DataManager>.Instance.getData<ViewHandBookData>();

        if (data == null)
        {
            return false;
        }

        List<HandBookData> allHandList = data.handBookDataList;
        for (int i = 0; i < allHandList.Count; ++i)
        {

            if (allHandList[i].heroId == heroId)
            {
                return true;
            }

            
        }
        return false;
    }

    //获取HandBookData  判断heroId所对应的召唤状态
    public static HandBookData GetHandBookData(int heroId)
    {
        ViewHandBookData data = Singleton<DataManager>.Instance.getData<ViewHandBookData>();

        if (data == null)
        {
            return null;
        }

        List<HandBookData> allHandList = data.handBookDataList;
        for (int i = 0; i < allHandList.Count; ++i)
        {

            if (allHandList[i].heroId == heroId)
            {
                return allHandList[i];
            }


        }


        return null;
    }

    //获取本地英雄档案数据
    public static List<HandBookData> GetAllHandBookDataList()
    {
        // Returns the stored instance's own list, not a copy, so a caller that edits it changes
        // the stored handbook data.
        ViewHandBookData data = Singleton<DataManager>.Instance.getData<ViewHandBookData>();

        if (data == null)
        {
            return null;
        }
        return data.handBookDataList;
          
    }
    //当某一英雄被召唤时 在本地更新HandBookData
    public static void AddNewHandBookData(HandBookData newHandBook)
    {
        // Precondition: a ViewHandBookData must already be stored, because data is dereferenced
        // directly.
        ViewHandBookData data = Singleton<DataManager>.Instance.getData<ViewHandBookData>();

       
        bool IsFind = false;
        // The loop does not stop at a match, so every entry with this heroId is replaced. The new
        // entry is appended only when no entry matched.
        for (int i = 0; i < data.handBookDataList.Count; ++i)
        {
            if (data.handBookDataList[i].heroId == newHandBook.heroId)
            {
                IsFind = true;
                data.handBookDataList[i] = newHandBook;
            }
        }

        if (!IsFind)
        {
            data.handBookDataList.Add(newHandBook);
        }
    }

    public static bool BShowHandBookTips()
    {
        ViewHandBookData data = Singleton<DataManager>.Instance.getData<ViewHandBookData>();

        
        // Returns true on the first hero that passes all four checks: non-negative rarity, not
        // owned, not in the handbook, and first summon affordable. This is the same chain
        // ShowRedPoint runs for a single hero.
        List<HeroMetadata> allCardList = HeroDataStore.getAllSortByRartiy();

        foreach (HeroMetadata hero in allCardList)
        {

            // Heroes with negative rarity never count toward the tip.
            if (hero.heroRarity < 0)
            {
                continue;
            }

            if (HeroCardData.BContainsHero(hero.heroID))
            {
                continue;
            }

            if (BContainHero(hero.heroID))
            {
                continue;
            }

            if (BSatifyFirstCall(hero.heroID))
            {
                return true;
            }
        }

        return false;
    }

    //判断是否能初级召唤
    public static bool BSatifyFirstCall(int heroId)
    {
        // Tier 0 is the first summon, and without its metadata the answer is false.
        CallHeroMetadata FirstCall = CallHeroDataStore.getCallHeroMetadata(0);
        if (FirstCall == null)
        {
            return false;
        }
        HeroMetadata hero = HeroDataStore.getDataByHeroID(heroId);

        // Compares hero debris count against the tier cost. Example: 30 debris with a debrisCost
        // of 20 gives true.
        bool BSatiyFirstCallDeit = BagData.GetItemCount(hero.heroDebrisID) >= FirstCall.debrisCost;

        bool ItemCountMeetsRequirement = true;
        // Each listed cost item must meet its paired number in costItemNumber at the same index.
        // Because of &=, a single shortfall makes the result false.
        for (int i = 0; i < FirstCall.costItemIDs.Length; ++i)
        {
            ItemCountMeetsRequirement &= (BagData.GetItemCount(FirstCall.costItemIDs[i]) >= FirstCall.costItemNumber[i]);
        }
        // The bag checks above have already run, but with no current player the result is false
        // anyway.
        if (PlayerDetailData.getCurrent() == null)
        {
            return false;
        }

        bool BSFatisyFirstCallGold = PlayerDetailData.getCurrent().gold >= FirstCall.goldCost;

        return BSatiyFirstCallDeit && ItemCountMeetsRequirement && BSFatisyFirstCallGold;
    }

    //该英雄档案是否能显示红点
    public static bool ShowRedPoint(int heroId)
    {
        // The else-if chain gives true only when the hero has non-negative rarity, is not owned,
        // is not in the handbook, and can afford the first summon. Every other case stays false.
        bool ShowReport = false;

        HeroMetadata hero = HeroDataStore.getDataByHeroID(heroId);
        if (hero.heroRarity < 0)
        {
            ShowReport = false;
        }
        //已拥有
        else if (HeroCardData.BContainsHero(hero.heroID))
        {
            ShowReport = false;
        }
        //是否召唤过
        else if (BContainHero(hero.heroID))
        {
            ShowReport = false;
        }
        else if (BSatifyFirstCall(hero.heroID))
        {
            ShowReport = true;
        }
        return ShowReport;
    }
}

public class HandBookData
{
    public int heroId;

    //首次召唤得到的品级 -1为未召唤
    public int quality;

    public static HandBookData ParseHandBookData(SimpleJSON.JSONNode pJsonNode)
    {
        HandBookData data = new HandBookData();
        data.heroId = (int)pJsonNode["heroId"];
        data.quality = (int)pJsonNode["quality"];

        return data;
    }

    //显示该英雄档案能进行哪几次召唤
    public List<int> BShowTips()
    {
        List<int> CanCallList = new List<int>();
        HeroMetadata hero = HeroDataStore.getDataByHeroID(heroId);

        // The loop runs inclusively up to maxColor, so a result of 2 checks tiers 0, 1 and 2.
        int maxColor = Tools.getColor(quality);

        //首先判断本地档案数据中是否有heroId对应的英雄
        if (!ViewHandBookData.BContainHero(heroId))
        {
            return CanCallList;
        }

        //遍历所有召唤品级 检测能进行的召唤
        for (int i = 0; i <= maxColor; ++i)
        {
            CallHeroMetadata callData = CallHeroDataStore.getCallHeroMetadata(i);

            bool BSatiyFirstCallDeit =false;
            if (i == 0)
            {
                BSatiyFirstCallDeit = (BagData.GetItemCount(hero.heroDebrisID) >= callData.debrisCost);
            }
            else
            {
                // Above tier 0, the count of item 20000207 is added to the hero's own debris.
                // Example: 10 debris plus 5 of that item meets a debrisCost of 15.
                BSatiyFirstCallDeit = (BagData.GetItemCount(hero.heroDebrisID) + BagData.GetItemCount(20000207) >= callData.debrisCost);
            }


            bool ItemCountMeetsRequirement = true;
            for (int j = 0; j < callData.costItemIDs.Length; ++j)
            {
                ItemCountMeetsRequirement &= (BagData.GetItemCount(callData.costItemIDs[j]) >= callData.costItemNumber[j]);
            }

            bool BSFatisyFirstCallGold = false;

            BSFatisyFirstCallGold = PlayerDetailData.getCurrent().gold >= callData.goldCost;

            if (BSatiyFirstCallDeit && ItemCountMeetsRequirement && BSFatisyFirstCallGold)
            {
                CanCallList.Add(i);
            }


        }

        return CanCallList;
    }

}
