/*
 * Turns the server's notice list into AnnounceData objects. ShowAnnounceData walks the
 * noticeDataList array and hands each entry to AnnounceData.ParseAnnounceData, which copies the
 * fields by key. The request itself is delegated to NetworkManager.RequestAnnouncements.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;


    public class ShowAnnounceData : BaseData
    {
        public List<AnnounceData> announceDataList;
        public ShowAnnounceData()
        {
        }
        public static void RequestAnnounceData()
        {
            Singleton<NetworkManager>.Instance.RequestAnnouncements();
        }

        /// <summary>
        /// noticeDataList must be a JSON array: for anything else the as-cast gives null and the
        /// foreach throws.
        /// </summary>
        public static ShowAnnounceData ParseShowAnnounceData(JSONNode tJsonNode)
        {
            ShowAnnounceData data = new ShowAnnounceData();
            data.announceDataList = new List<AnnounceData>();
            JSONArray argList = tJsonNode["noticeDataList"] as JSONArray;
            foreach (JSONNode node in argList)
            {
                data.announceDataList.Add(AnnounceData.ParseAnnounceData(node));
            }
            return data;
        }
    }

    public class AnnounceData
    {
        public int AnnounceId;
        public int Status;
        public string Title;
        public string TimePrompt;
        public string Content;
        public long beginDate ;
        public long endDate ;
        public string Remark;
        public string ClickFunc;
        public AnnounceData()
        {
        }

        public static AnnounceData ParseAnnounceData(JSONNode JsonNode)
        {
            // Keys match the field names except that noticeId fills AnnounceId. beginDate and
            // endDate are read as 64-bit values.
            AnnounceData item = new AnnounceData()
            {
                AnnounceId = (int)JsonNode["noticeId"],
                Status = (int)JsonNode["status"],
                Title = (string)JsonNode["title"],
                TimePrompt = (string)JsonNode["timePrompt"],
                Content = (string)JsonNode["content"],
                beginDate = (long)JsonNode["beginDate"],
                endDate = (long)JsonNode["endDate"],
                Remark = (string)JsonNode["remark"],
                ClickFunc = (string)JsonNode["clickFunc"]
            };

            return item;
        }
    }
