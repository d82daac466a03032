/*
 * Lets the player pick a login server. The first Open builds one zone button per key of the server
 * list's zoneList, shows the default server as the last choice and selects its area; later Opens
 * keep that list. Choosing a zone refills a pool of server items, creating items only when the
 * zone has more servers than the pool and hiding the surplus. Picking a server, or the default via
 * ChooseDefault, stores it in DataManager.serverInfo, shows it in currentServerItem and returns to
 * the start panel through backToEntrance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 登录界面的选择服务器的面板
/// </summary>
public class UILoginChooseServerPanel : UIBasePanel
{
    #region UI组件
    /// <summary>
    /// 区服列表
    /// </summary>
    public UIGrid itemParent;

    public GameServer lastChoosedServer;

    public UIServerItem lastServerItem;
    public UIServerItem currentServerItem;

    public UILoginStartGamePanel startGame;

    public UIGrid ServerGrid;

    public UILabel ServerZoneTitle;

    public GameObject ServerItemPrefab;
    public GameObject ZoneItemPrefab;
    #endregion


    #region 列表生成
    private bool listLoaded = false;

    private List<UIServerItem> mServerItemList = new List<UIServerItem>();

    #endregion
    public override void Open()
    {
        base.Open();
        if (!listLoaded)
        {
            loadList();
        }
    }
    void loadList()
    {
        listLoaded = true;

        // The zoneList keys go to UIZoneItem.Init as area ids and come back to chooseZone on
        // click.
        foreach (int i in ServerListData.serverListData.zoneList.Keys)
        {
            GameObject temp = NGUITools.AddChild(itemParent.gameObject, ZoneItemPrefab);
            UIZoneItem item = temp.GetComponent<UIZoneItem>();
            item.Init(i);
            item.clickEvent += chooseZone;
        }
        itemParent.repositionNow = true;

        lastChoosedServer = ServerListData.serverListData.GetDefaultServer();
        lastServerItem.SetGameServer(lastChoosedServer);
        // The default server's zone id is converted to its area id so it matches the zoneList
        // keys.
        chooseZone(ServerDataParser.getAreaIdByZoneId(lastChoosedServer.zoneID));
    }

    public void ChooseDefault()
    {
        currentServerItem.SetGameServer(lastChoosedServer);
        Singleton<DataManager>.Instance.serverInfo = lastChoosedServer;

        startGame.backToEntrance();
    }

    void chooseZone(int pZoneId)
    {
        ServerZoneTitle.text = ServerDataParser.getAeraString(pZoneId);

        if (ServerListData.serverListData.zoneList.ContainsKey(pZoneId))
        {
            List<GameServer> tGameServerList = ServerListData.serverListData.zoneList[pZoneId];

            for (int i = 0; i < tGameServerList.Count; i++)
            {
                // Reuses pooled item i and shows it again if an earlier zone hid it.
                if (i < mServerItemList.Count)
                {
                    UIServerItem item = mServerItemList[i];
                    mServerItemList[i].gameObject.SetActive(true);
                    item.SetGameServer(tGameServerList[i]);
                    item.clickEvent += chooseServer;
                }
                else
                {
                    GameObject temp = NGUITools.AddChild(ServerGrid.gameObject, ServerItemPrefab);
                    UIServerItem item = temp.GetComponent<UIServerItem>();
                    item.SetGameServer(tGameServerList[i]);
                    item.clickEvent += chooseServer;
                    mServerItemList.Add(item);
                }
            }

            // A pool of 10 with a zone of 6 servers hides items 6 to 9 but keeps them for later
            // zones.
            if (tGameServerList.Count < mServerItemList.Count)
            {
                for (int i = tGameServerList.Count; i < mServerItemList.Count; i++)
                {
                    mServerItemList[i].gameObject.SetActive(false);
                }
            }
        }

        // Also runs for an unknown area, where the title changes but the items stay as they were.
        ServerGrid.Reposition();
    }

    void chooseServer(int pServerId)
    {
        GameServer gameServer = ServerListData.getGamServerByID(pServerId);
        currentServerItem.SetGameServer(gameServer);
        Singleton<DataManager>.Instance.serverInfo = gameServer;

        startGame.backToEntrance();
    }
}
