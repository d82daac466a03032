/*
 * Builds shop purchase requests and parses their replies. BuyItemData sends one goods id per
 * request and BuyMultiItemsData sends a list of ids. Each request records the shop id in a static
 * field, and single buys also record the goods id. Each parser turns the reply into a list of
 * earned bag items and a list of spent resources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;


    public class BuyItemData : BaseData
    {
        /// <summary>
        /// Set by requestBuyItem and overwritten on every call, so they hold only the latest
        /// request.
        /// </summary>
        public static int CurrentBuyGoodsId;
        public static int CurrentShopType;

        public List<BagItemData> EarnItemList;
        public List<ResourceData> CostResourceList;

        public BuyItemData()
        {
        }

        public static void requestBuyItem(int shopId, int goodsId)
        {
            JSONClass data = new JSONClass();
            data["shopId"] = shopId;
            data["goodsId"] = goodsId;
            CurrentShopType = shopId;
            CurrentBuyGoodsId = goodsId;

            NetworkManager instance = Singleton<NetworkManager>.Instance;
            instance.sendData(3003, data);
        }

        /// <summary>
        /// earnItemList and costResourceList must both be JSON arrays: a missing or non-array key
        /// makes the as-cast null and the foreach throw.
        /// </summary>
        public static BuyItemData parseBuyItemData(JSONNode pJsonNode)
        {
            BuyItemData data = new BuyItemData();
            data.EarnItemList = new List<BagItemData>();
            data.CostResourceList = new List<ResourceData>();

            JSONArray argList1 = pJsonNode["earnItemList"] as JSONArray;
            foreach (JSONNode node in argList1)
            {
                data.EarnItemList.Add(BagItemData.ParseJson(node));
            }
            JSONArray argList2 = pJsonNode["costResourceList"] as JSONArray;
            foreach (JSONNode node2 in argList2)
            {
                data.CostResourceList.Add(ResourceData.ParseJson(node2));
            }
            return data;
        }

        /// <summary>
        /// This reply carries no cost list. The cost is built as one Contribution resource whose
        /// Value1 comes from contribute, so contribute 30 gives a single entry with Value1 30.
        /// </summary>
        public static BuyItemData parseBuySocialityItemData(JSONNode pJsonNode)
        {
            BuyItemData data = new BuyItemData();
            data.EarnItemList = new List<BagItemData>();
            data.CostResourceList = new List<ResourceData>();

            JSONArray argList1 = pJsonNode["earnItemList"] as JSONArray;
            foreach (JSONNode node in argList1)
            {
                data.EarnItemList.Add(BagItemData.ParseJson(node));
            }
            ResourceData tResourceData = new ResourceData();
            tResourceData.Type = ResourceType.Contribution;
            tResourceData.Value1 = (int)pJsonNode["contribute"];
            data.CostResourceList.Add(tResourceData);
            return data;
        }
    }
    
    //购买多个物品
    public class BuyMultiItemsData : BaseData
    {
        /// <summary>
        /// Separate from BuyItemData.CurrentShopType; only requestBuyMultiItems sets it.
        /// </summary>
        public static int CurrentShopType;        

        public List<BagItemData> EarnItemList;
        public List<ResourceData> CostResourceList;

        public BuyMultiItemsData()
        {
        }

        public static void requestBuyMultiItems(int shopId, List<int> goodsIds)
        {
            JSONClass data = new JSONClass();
            data["shopId"] = shopId;
            // goodsAmount is the size of the list with duplicates included; for example, ids 5, 5,
            // 7 send goodsAmount 3.
            data["goodsAmount"] = goodsIds.Count;
            
            JSONArray tIds = new JSONArray();
            foreach (int id in goodsIds)
            {
                JSONData tId = new JSONData(id);
                tIds.Add(tId);    
            }
            data["goodsIds"] = tIds;

            CurrentShopType = shopId;            

            NetworkManager instance = Singleton<NetworkManager>.Instance;
            instance.sendData(3014, data);
        }

        /// <summary>
        /// Parses the same layout as BuyItemData.parseBuyItemData but returns the multi-buy type.
        /// </summary>
        public static BuyMultiItemsData parseBuyItemData(JSONNode pJsonNode)
        {
            BuyMultiItemsData data = new BuyMultiItemsData();
            data.EarnItemList = new List<BagItemData>();
            data.CostResourceList = new List<ResourceData>();

            JSONArray argList1 = pJsonNode["earnItemList"] as JSONArray;
            foreach (JSONNode node in argList1)
            {
                data.EarnItemList.Add(BagItemData.ParseJson(node));
            }
            JSONArray argList2 = pJsonNode["costResourceList"] as JSONArray;
            foreach (JSONNode node2 in argList2)
            {
                data.CostResourceList.Add(ResourceData.ParseJson(node2));
            }
            return data;
        }
    }
