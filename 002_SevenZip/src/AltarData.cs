/*
 * Holds the altar state sent by the server and the results of using an altar. OpenAltarData keeps
 * one AltarData in DataManager, and its static helpers read or replace it there. Parsing an
 * AltarData with any positive free time hooks AltarCountDownHandle into TimerManager and starts
 * its timer. Each tick counts down the stored copy until both free times reach zero. UseAltarData
 * parses a use result into a fresh AltarData, gold and diamond totals and a list of
 * AltarResourceData rewards.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;


    public class OpenAltarData : BaseData
    {
        public AltarData AltarData;
        public OpenAltarData()
        {
        }

        public static void RequestOpenAltarData()
        {
            NetworkManager instance = Singleton<NetworkManager>.Instance;
            instance.sendData(3007, null);
        }

        /// <summary>
        /// Builds a new OpenAltarData from the altarData child. Parsing it can start the altar
        /// countdown timer as a side effect, through AltarData.ParseJsonData.
        /// </summary>
        public static OpenAltarData parseOpenAltarData(JSONNode pJsonNode)
        {
            JSONNode AltarNode = pJsonNode["altarData"];

            OpenAltarData data = new OpenAltarData();
            data.AltarData = new AltarData();
            data.AltarData = global::AltarData.ParseJsonData(AltarNode);
            return data;
        }

        /// <summary>
        /// Swaps the AltarData inside the OpenAltarData already stored in DataManager and returns
        /// it, so the countdown handler and bShowTips see the new values from then on. An
        /// OpenAltarData must have been stored first.
        /// </summary>
        public static  AltarData UpdateData(AltarData pAltarData)
        {
            var data = Singleton<DataManager>.Instance.getData<OpenAltarData>();
            data.AltarData = pAltarData;
            return data.AltarData;
        }

        public static bool bShowTips()
        {

            var data = Singleton<DataManager>.Instance.getData<OpenAltarData>();
            return data.AltarData.BShowTips();
        }

        public static OpenAltarData getCurrent()
        {
            return Singleton<DataManager>.Instance.getData<OpenAltarData>();
        }
    }

    public class AltarData : BaseData
    {
        public int goldFreeCount;
        public int goldFreeTime;
        public int goldNeedPay;
        public int tenGoldNeedPay;
        public int diamondFreeTime;
        public int diamondNeedPay;
        public int tenDiamondNeedPay;
        public bool bDiamondFirst;
        public int diamondLucky;
        public int diamondTenLucky;

        public AltarData()
        {
        }

        public static AltarData ParseJsonData(JSONNode jsonNode)
        {
            AltarData data1 = new AltarData();
            data1.goldFreeCount = (int)jsonNode["goldFreeCount"];
            data1.goldFreeTime = (int)jsonNode["goldFreeTime"];
            data1.goldNeedPay = (int)jsonNode["goldNeedPay"];
            data1.tenGoldNeedPay = (int)jsonNode["tenGoldNeedPay"];
            data1.diamondFreeTime = (int)jsonNode["diamondFreeTime"];
            data1.diamondNeedPay = (int)jsonNode["diamondNeedPay"];
            data1.tenDiamondNeedPay = (int)jsonNode["tenDiamondNeedPay"];
            // diamondFirst arrives as a number, and only the value 1 gives true.
            data1.bDiamondFirst = (int)jsonNode["diamondFirst"] == 1;
            data1.diamondLucky = (int)jsonNode["diamondLucky"];
            data1.diamondTenLucky = (int)jsonNode["diamond10Lucky"];
            // The timer starts whenever either free time is positive. The handler is assigned
            // rather than added, so repeated parses keep a single handler.
            if (data1.goldFreeTime > 0 || data1.diamondFreeTime > 0)
            {
                TimerManager instance1 = Singleton<TimerManager>.Instance;
                instance1.AltarCountDown = new EventWithNoArgs(AltarData.AltarCountDownHandle);
                instance1.starAltarCountDownTimer();
            }
            return data1;
        }

        /// <summary>
        /// &amp;&amp; binds before ||, so this is true when gold has no time left and free uses
        /// remain, or whenever diamondFreeTime is 0. For example, goldFreeTime 0, goldFreeCount 0
        /// and diamondFreeTime 3000 give false.
        /// </summary>
        public bool BShowTips()
        {
            if (goldFreeTime == 0 && goldFreeCount > 0 || diamondFreeTime == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works on the stored OpenAltarData, not on the instance whose parse started the timer.
        /// Each call lowers every positive free time by 1000, clamped at 0, and stops the timer
        /// when both are 0 or nothing is stored. For example, diamond 2500 with gold 0 goes 1500,
        /// 500, 0, and the third call stops the timer.
        /// </summary>
        private static  void AltarCountDownHandle()
        {
            OpenAltarData pData = Singleton<DataManager>.Instance.getData<OpenAltarData>();
            if (pData != null)
            {
                AltarData data1 = pData.AltarData;
                if (data1.diamondFreeTime > 0)
                {
                    data1.diamondFreeTime = Mathf.Max(0, data1.diamondFreeTime - 1000);
                }
                if (data1.goldFreeTime > 0)
                {
                    data1.goldFreeTime = Mathf.Max(0, data1.goldFreeTime - 1000);
                }
                if (data1.diamondFreeTime <= 0 && data1.goldFreeTime <= 0)
                {
                    Singleton<TimerManager>.Instance.stopAltarCountDownTimer();
                }
            }
            else
            {
                Singleton<TimerManager>.Instance.stopAltarCountDownTimer();
            }
        }
    }

    public class UseAltarData : BaseData
    {
        public AltarData mAltarData;
        public List<AltarResourceData> altarResourceList;
        public int free;
        public long Gold;
        public long Diamond;

        /// <summary>
        /// Holds the altar id of the latest RequestUseAltarData call, starting at 1.
        /// </summary>
        public static int CurrentUseAltarId = 1;

        public UseAltarData()
        {
        }

        public static void RequestUseAltarData(int altarId)
        {
            JSONClass jsonObj = new JSONClass();
            jsonObj["altarId"] = altarId;
            CurrentUseAltarId = altarId;
            NetworkManager instance = Singleton<NetworkManager>.Instance;
            instance.sendData(3008, jsonObj);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        }

        /// <summary>
        /// altarResourceList must be a JSON array: for anything else the as-cast gives null and the
        /// foreach throws. Parsing altarData here can also restart the countdown timer.
        /// </summary>
        public static UseAltarData ParseUseAltarData(JSONNode pJsonNode)
        {
            UseAltarData data1 = new UseAltarData();
            data1.mAltarData = (AltarData.ParseJsonData(pJsonNode["altarData"]));
            data1.free = (int)pJsonNode["free"];
            data1.Gold = (long)pJsonNode["golden"];
            data1.Diamond = (long)pJsonNode["diamond"];
            data1.altarResourceList = (new List<AltarResourceData>());
            foreach (JSONNode node1 in pJsonNode["altarResourceList"] as JSONArray)
            {
                data1.altarResourceList.Add(AltarResourceData.ParseAltarResourceData(node1));
            }
            return data1;
        }
    }

    public class AltarResourceData
    {
        public int transform;
        public int heroId;
        public int color;
        public List<ResourceData> earnResoursList;

        public AltarResourceData()
        {
        }

        /// <summary>
        /// heroId and color are read only when transform is 1 and otherwise stay 0. Each
        /// earnResourceList entry becomes a ResourceData.
        /// </summary>
        public static AltarResourceData ParseAltarResourceData(JSONNode pJsonNode)
        {
            AltarResourceData data1 = new AltarResourceData();
            data1.earnResoursList = new List<ResourceData>();
            data1.transform = (int)pJsonNode["transform"];
            if (data1.transform == 1)
            {
                data1.heroId = (int)pJsonNode["heroId"];
                data1.color = (int)pJsonNode["color"];
            }
            foreach (JSONNode node1 in pJsonNode["earnResourceList"] as JSONArray)
            {
                data1.earnResoursList.Add(ResourceData.ParseJson(node1));
            }
            return data1;
        }
    }
