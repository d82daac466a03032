/*
 * Sends an item compose request with a recipe id and a count, which defaults to 1, and opens the
 * wait dialog. The reply is parsed as in ComposeEquipData: earned items read their expiry, cost
 * items get the fixed expiry from ItemData.ParseJsonToBagItem, and the gold value is kept.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;


    public class ComposeItemData : BaseData
    {
        public List<BagItemData> earnItemData;
        public List<BagItemData> costItemData;
        public long nowGold;

        public ComposeItemData()
        {
        }

        public static void RequestData(int tComposeId, int tNum = 1)
        {
            JSONClass jsonObj = new JSONClass();
            // The recipe id goes out under the key ropsSynthesisId.
            jsonObj["ropsSynthesisId"] = tComposeId;
            jsonObj["num"] = tNum;
            NetworkManager instance = Singleton<NetworkManager>.Instance;
            instance.sendData(3011, jsonObj);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        }

        public static ComposeItemData parseItemCompose(JSONNode pJsonNode)
        {
            ComposeItemData tData = new ComposeItemData();
            tData.nowGold = (long)pJsonNode["golden"];
            tData.costItemData = new List<BagItemData>();
            tData.earnItemData = new List<BagItemData>();

            foreach (JSONNode node in (JSONArray)pJsonNode["earnItemList"])
            {
                tData.earnItemData.Add(BagItemData.ParseJson( node));
            }
            foreach (JSONNode node2 in (JSONArray)pJsonNode["costItemList"])
            {
                tData.costItemData.Add(  ItemData.ParseJsonToBagItem(node2));
            }
            return tData;
        }
    }
