/*
 * Models the player's bag on the client. ItemData and BagItemData convert between JSON,
 * ResourceData and each other. BagData holds the item list parsed from the server, sorted by
 * compareItem. Its static helpers either send bag requests or edit, in place, the one BagData
 * stored in DataManager. The edit helpers match entries by itemId and raise BagDataEvent
 * notifications: an item update for a changed count and a bag update when the list gains or loses
 * an entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;


    /// <summary>
    /// 包裹data
    /// </summary>
    public class ItemData
    {
        public int itemId;
        public int itemCount;

        public ItemData()
        {
        }

        public BagItemData ToBagItemData()
        {
            BagItemData tBagItem = new BagItemData();
            tBagItem.itemId = this.itemId;
            tBagItem.itemCount = this.itemCount;
            tBagItem.expiryDate = 100000L;
            return tBagItem;
        }

        /// <summary>
        /// Puts the id in Value1 and the count in Value2 of an Item-type resource;
        /// BagItemData.FromResourceData reads the same layout back.
        /// </summary>
        public ResourceData ToResourceData()
        {
            ResourceData tResourceData = new ResourceData();
            tResourceData.Type = ResourceType.Item;
            tResourceData.Value1 = this.itemId;
            tResourceData.Value2 = this.itemCount;
            return tResourceData;
        }

        /// <summary>
        /// Writes only itemId and itemCount; BagItemData overrides it to add expiryTime.
        /// </summary>
        public virtual JSONClass ToJosnClass()
        {
            JSONClass itemData = new JSONClass();
            itemData["itemId"] = itemId;
            itemData["itemCount"] = itemCount;
            return itemData;
        }

        public static ItemData ParseJson(JSONNode pJsonNode)
        {
            ItemData tBagItem = new ItemData();
            tBagItem.itemId = (int)pJsonNode["itemId"];
            tBagItem.itemCount = (int)pJsonNode["itemCount"];
            return tBagItem;
        }

        /// <summary>
        /// Reads the same keys as ParseJson but returns a BagItemData whose expiry is fixed here
        /// rather than read from the node. The compose parsers use it for cost items.
        /// </summary>
        public static BagItemData ParseJsonToBagItem(JSONNode pJsonNode)
        {
            BagItemData tBagItem = new BagItemData();
            tBagItem.itemId = (int)pJsonNode["itemId"];
            tBagItem.itemCount = (int)pJsonNode["itemCount"];
            tBagItem.expiryDate = 1000000L;
            return tBagItem;
        }
    }

    public class BagItemData : ItemData
    {
        /// <summary>
        /// Read from and written to JSON under the key expiryTime.
        /// </summary>
        public long expiryDate;

        public BagItemData()
        {
        }

        public override JSONClass ToJosnClass()
        {
            JSONClass tData = new JSONClass();
            tData["itemId"] = itemId;
            tData["itemCount"] = itemCount;
            tData["expiryTime"] = expiryDate;
            return tData;
        }

        /// <summary>
        /// new hides ItemData.ParseJson instead of overriding it, because static methods cannot be
        /// virtual, so the type named at the call site picks the version. expiryTime is read as an
        /// int and then widened to long.
        /// </summary>
        public static new BagItemData ParseJson(JSONNode pJsonNode)
        {
            BagItemData tBagItem = new BagItemData();
            tBagItem.itemId = (int)pJsonNode["itemId"];
            tBagItem.itemCount = (int)pJsonNode["itemCount"];
            tBagItem.expiryDate = (int)pJsonNode["expiryTime"];
            return tBagItem;
        }

        /// <summary>
        /// Only a resource of type Item is copied; any other type yields an item with id 0 and
        /// count 0.
        /// </summary>
        public static BagItemData FromResourceData(ResourceData pResourceData)
        {
            BagItemData tResult = new BagItemData();
            if (pResourceData.Type == ResourceType.Item)
            {
                tResult.itemId = pResourceData.Value1;
                tResult.itemCount = pResourceData.Value2;
            }
            return tResult;
        }
    }

    public class BagData : BaseData
    {
        public List<BagItemData> allItems; //从服务器请求后返回的本地的列表

        public BagData()
        {
        }

        public static BagData parseBagData(JSONNode pJsonNode)
        {
            BagData tData = new BagData();
            tData.allItems = new List<BagItemData>();
            foreach (JSONNode jsonNode in (JSONArray)pJsonNode["itemList"])
            {
                tData.allItems.Add(BagItemData.ParseJson(jsonNode));
            }
            // The list is sorted once after parsing; later, AddItem re-sorts only when it appends
            // a new entry.
            tData.allItems.Sort(compareItem);

            return tData;
        }

        public static void RequestBagData()
        {
            NetworkManager tNetworkManager = Singleton<NetworkManager>.Instance;
            tNetworkManager.sendData(3000, null);
        }

        //道具使用后更新背包中道具显示
        public static void RequestUpdateItems(BagItemData[] items)
        {
            // Only the item ids are sent, under itemIds; the counts and expiry of the given items
            // are not.
            JSONClass tRequestParams = new JSONClass();
            JSONArray tItemList = new JSONArray();
            tRequestParams.Add("itemIds", tItemList);

            foreach (BagItemData _item in items)
            {
                tItemList.Add(new JSONData(_item.itemId));
            }
            NetworkManager tNetworkManager = Singleton<NetworkManager>.Instance;
            tNetworkManager.sendData(3005, tRequestParams);
        }

        public static void RequestSellBagItem(int itemId, int itemCount)
        {
            JSONClass data = new JSONClass();
            data["itemId"] = itemId;
            data["itemCount"] = itemCount;
            NetworkManager instance = Singleton<NetworkManager>.Instance;
            instance.sendData(3004, data);
            // Selling a single item opens the wait dialog; the multi-sell and use requests below
            // do not.
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        }

        public static  void requestSellMultipleItems(List<BagItemData> pItemList)
        {
            // A null or empty list sends nothing.
            if (pItemList == null || pItemList.Count <= 0)
            {
                return;
            }
            JSONClass data = new JSONClass();
            JSONArray items = new JSONArray();
            data.Add("itemList", items);
            foreach (BagItemData item in pItemList)
            {
                JSONClass sell = new JSONClass();
                sell["itemId"] = item.itemId;
                sell["itemCount"] = item.itemCount;
                items.Add(sell);
            }

            NetworkManager instance = Singleton<NetworkManager>.Instance;
            instance.sendData(3013, data);
        }

        public static void RequestUseBagItem(int itemId, int itemCount)
        {
            JSONClass data = new JSONClass();
            data["itemId"] = itemId;
            data["itemCount"] = itemCount;
            NetworkManager instance = Singleton<NetworkManager>.Instance;
            instance.sendData(3001, data);
        }

        //移除背包内的某个道具
        public static void RemoveItem(BagItemData bagItem)
        {
            // Subtracts the given count from the entry with the same itemId and takes its expiry;
            // an id not in the bag is ignored. The item update event fires first, even when the
            // count has fallen to 0 or below, and only then is the entry removed and a bag update
            // raised. For example, holding 5 and removing 7 sends an update with -2, then removes
            // the entry.
            BagData pBagData = Singleton<DataManager>.Instance.getData<BagData>();
            BagItemData pBagItemData = pBagData.allItems.Find(p =>
            {
                return p.itemId == bagItem.itemId;
            });
            if (pBagItemData != null)
            {
                pBagItemData.itemCount = pBagItemData.itemCount - bagItem.itemCount;
                pBagItemData.expiryDate = bagItem.expiryDate;
                NotifyManager.RaiseEvent(BagDataEvent.BagDataEventBagItemUpdate.ToString(), pBagItemData);
                if (pBagItemData.itemCount <= 0)
                {
                    pBagData.allItems.Remove(pBagItemData);
                    NotifyManager.RaiseEvent(BagDataEvent.BagDataEventBagUpdate.ToString());
                }
            }
        }

        //往背包加某个道具
        public static void AddItem(BagItemData bagItem)
        {
            // Adds the count to an existing entry with the same itemId. Otherwise the passed
            // object itself is appended, so it becomes the stored entry; the list is re-sorted and
            // a bag update carrying it is raised. RefreshTips is raised in both cases.
            BagData pBagData = Singleton<DataManager>.Instance.getData<BagData>();
            BagItemData pBagItemData = pBagData.allItems.Find(p =>
            {
                return p.itemId == bagItem.itemId;
            });
            if (pBagItemData != null)
            {
                pBagItemData.itemCount = pBagItemData.itemCount + bagItem.itemCount;
                pBagItemData.expiryDate = bagItem.expiryDate;
                NotifyManager.RaiseEvent(BagDataEvent.BagDataEventBagItemUpdate.ToString(), pBagItemData);
            }
            else
            {
                pBagData.allItems.Add(bagItem);
                pBagData.allItems.Sort(compareItem);
                NotifyManager.RaiseEvent(BagDataEvent.BagDataEventBagUpdate.ToString(), bagItem);
            }
            //同时传条消息到Main Castle中销毁Tips
            NotifyManager.RaiseEvent(MainCastleUIEvent.RefreshTips.ToString());
        }

        //更新背包道具信息
        public static void UpdateItem(BagItemData bagItem)
        {
            // Unlike AddItem and RemoveItem, this sets the count to the given value instead of
            // adding to it. An id not in the bag is ignored, and a count of 0 or below removes the
            // entry after the item update event.
            BagData pBagData = Singleton<DataManager>.Instance.getData<BagData>();
            BagItemData pBagItemData = pBagData.allItems.Find(p =>
            {
                return p.itemId == bagItem.itemId;
            });
            if (pBagItemData != null)
            {
                pBagItemData.itemCount = bagItem.itemCount;
                pBagItemData.expiryDate = bagItem.expiryDate;
                NotifyManager.RaiseEvent(BagDataEvent.BagDataEventBagItemUpdate.ToString(), pBagItemData);
                if (pBagItemData.itemCount <= 0)
                {
                    pBagData.allItems.Remove(pBagItemData);
                    NotifyManager.RaiseEvent(BagDataEvent.BagDataEventBagUpdate.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the first entry with this itemId, or null when the bag holds none.
        /// </summary>
        public static BagItemData getBagItemData(int itemId)
        {
            BagData pBagData = Singleton<DataManager>.Instance.getData<BagData>();
            BagItemData pBagItemData = pBagData.allItems.Find(p =>
            {
                return p.itemId == itemId;
            });
            return pBagItemData;
        }

        /// <summary>
        /// Returns the count of the first matching entry, and 0 when the item is absent or no
        /// BagData is stored. Null entries are skipped with a log line.
        /// </summary>
        public static int GetItemCount(int itemId)
        {
            BagData data = Singleton<DataManager>.Instance.getData<BagData>();
            if (data != null)
            {
                foreach (BagItemData item in data.allItems)
                {
                    if (item != null)
                    {
                        if (item.itemId == itemId)
                        {
                            return item.itemCount;
                        }
                    }
                    else
                    {
                        Debug.Log("Error itemData is null");
                    }
                }
                return 0;
            }
            Debug.Log("Error!");
            return 0;
        }

        /// <summary>
        /// A higher weight sorts earlier in compareItem; a type not listed here gets 0 and sorts
        /// after every listed type.
        /// </summary>
        public static int getCompareWeightByType(ItemType pType)
        {
            int tWeight = 0;
            switch (pType)
            {
                case ItemType.HeroDebris:
                    tWeight = 10;
                    break;
                case ItemType.Equip:
                    tWeight = 9;
                    break;
                case ItemType.EquipPaper:
                    tWeight = 8;
                    break;
                case ItemType.EquipDebris:
                    tWeight = 7;
                    break;
                case ItemType.EquipPaperDebris:
                    tWeight = 6;
                    break;
                case ItemType.HeroSoul:
                    tWeight = 5;
                    break;
                case ItemType.HeroUpgrade:
                    tWeight = 4;
                    break;
                case ItemType.SkillUpgrade:
                    tWeight = 3;
                    break;
                case ItemType.Expend:
                    tWeight = 2;
                    break;
                case ItemType.Other:
                    tWeight = 1;
                    break;
            }
            return tWeight;
        }
        //比较Itme 排序
        private static int compareItem(BagItemData pBagItemX, BagItemData pBagItemY)
        {
            // Sorts item 20000207 first, then by higher type weight, then higher colour, then
            // lower metadata iD. For example, an Equip (weight 9) sorts after a HeroDebris (weight
            // 10). Two Equip items with colours 4 and 2 put the colour-4 item first. Metadata for
            // both items is looked up before the id check.
            ItemMetadata itemMetadataX = ItemDataStore.getItemData(pBagItemX.itemId);
            ItemMetadata itemMetadataY = ItemDataStore.getItemData(pBagItemY.itemId);

            int tXTypeWeight = getCompareWeightByType((ItemType)itemMetadataX.type);
            int tYTypeWeight = getCompareWeightByType((ItemType)itemMetadataY.type);
            if (pBagItemX.itemId == 20000207 && pBagItemY.itemId != 20000207)//强化钻排第一
            {
                return -1;
            }
            if (pBagItemX.itemId != 20000207 && pBagItemY.itemId == 20000207)
            {
                return 1;
            }
            if (tXTypeWeight > tYTypeWeight)
            {
                return -1;
            }
            else if (tXTypeWeight < tYTypeWeight)
            {
                return 1;
            }
            else
            {
                if (itemMetadataX.colour > itemMetadataY.colour)
                {
                    return -1;
                }
                else if (itemMetadataX.colour < itemMetadataY.colour) 
                { 
                    return 1;
                }
                else
                {
                    if (itemMetadataX.iD < itemMetadataY.iD)
                    {
                        return -1;
                    }
                    else if (itemMetadataX.iD > itemMetadataY.iD) 
                    {
                        return 1;
                    }
                    // Returning 0 leaves the pair's order to List.Sort, which is not a stable
                    // sort.
                    return 0;
                }
            }
        }
    }
