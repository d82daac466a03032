/*
 * Sends an equipment compose request for one item id with the wait dialog open, and parses the
 * reply into earned items, spent items and the gold value.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;


    public class ComposeEquipData : BaseData
    {
        public List<BagItemData> earnItemData;
        public List<BagItemData> costItemData;
        public long nowGold;

        public ComposeEquipData()
        {
        }

        public static void RequestEquipCompose(int itemId)
        {
            JSONClass jsonObj = new JSONClass();
            jsonObj["itemId"] = itemId;
            NetworkManager instance = Singleton<NetworkManager>.Instance;
            instance.sendData(3002, jsonObj);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        }

        public static ComposeEquipData parseEquipCompose(JSONNode pJsonNode)
        {
            ComposeEquipData tData = new ComposeEquipData();
            tData.nowGold = (long)pJsonNode["golden"];
            tData.costItemData = new List<BagItemData>();
            tData.earnItemData = new List<BagItemData>();

            foreach (JSONNode node in (JSONArray)pJsonNode["earnItemList"])
            {
                tData.earnItemData.Add( BagItemData.ParseJson(node));
            }
            // Cost items go through ItemData.ParseJsonToBagItem, so their expiry is fixed by that
            // method. Earned items instead read their expiry from the reply.
            foreach (JSONNode node2 in (JSONArray)pJsonNode["costItemList"])
            {
                tData.costItemData.Add( ItemData.ParseJsonToBagItem(node2) );
            }
            return tData;
        }
    }
