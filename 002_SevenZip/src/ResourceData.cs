/*
 * Represents one resource as a type plus up to two integer values, built from an
 * underscore-separated string or from a JSON node. updateResourceData takes a list of received
 * resources and starts the matching refreshes. These are a batched player attribute request, a
 * player detail refresh, a bag request, a hero list request, and handbook entries for heroes. The
 * other static methods forward player attribute changes to PlayerAttributeData or
 * PlayerDetailData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;

//资源数据
public class ResourceData
{
    public ResourceType Type;
    public int Value1;
    public int Value2;
    public ResourceData()
    {
    }

    //将string类型的转化为资源数据（只有id数据)
    public static ResourceData FromString(string pString)
    {
        // The string is split on underscores. For example, "3_1001_5" gives type 3, Value1 1001
        // and Value2 5, while "3_1001" sets only Value1.
        string[] tSplit = pString.Split('_');
        if (tSplit == null)
        {
            return null;
        }
        ResourceData rd = new ResourceData();
        int tType = 0;
        // int.TryParse leaves 0 when a part is not a number, so a bad part becomes 0 rather than
        // raising an error.
        int.TryParse(tSplit[0], out tType);
        rd.Type = (ResourceType)tType;
        // Strings with one part, or with more than three parts, keep Value1 and Value2 at 0.
        if (tSplit.Length == 2)
        {
            int.TryParse(tSplit[1], out rd.Value1);
        }
        else if (tSplit.Length == 3)
        {
            int.TryParse(tSplit[1], out rd.Value1);
            int.TryParse(tSplit[2], out rd.Value2);
        }

        return rd;
    }

    //解析资源数据
    public static ResourceData ParseJson(SimpleJSON.JSONNode pJsonNode)
    {
        ResourceData tData = new ResourceData();
        tData.Type = (ResourceType)(int)pJsonNode["type"];
        // The type decides how many values are read. Single-amount types read value1, Item and
        // Hero read value1 and value2, and any other type leaves both at 0.
        switch (tData.Type)
        {
            case ResourceType.PlayerExp:
            case ResourceType.HeroExp:
            case ResourceType.Gold:
            case ResourceType.Diamond:
            case ResourceType.Energy:
            case ResourceType.Honour:
            case ResourceType.Contribution:
            case ResourceType.BattleFieldFeat:
			case ResourceType.VIPExp:
                tData.Value1 = (int)pJsonNode["value1"];
                break;
            case ResourceType.Item:
            case ResourceType.Hero:
                tData.Value1 = (int)pJsonNode["value1"];
                tData.Value2 = (int)pJsonNode["value2"];
                break;
            default:
                break;
        }
        return tData;
    }


    //刷新资源数据
    public static void updateResourceData(List<ResourceData> pResourceList)
    {
        // Player attribute types are collected so that all player changes go out in one request.
        // When several entries share a type, that type appears more than once.
        List<int> tPlayerChangeTypes = new List<int>();
        bool updatedPlayer = false;
        bool updatedBag = false;
        // These flags make each player detail, bag and hero list refresh happen at most once per
        // call, however many entries set them.
        bool tRefreshHeroCardData = false;
        foreach (ResourceData tData in pResourceList)
        {
            switch (tData.Type)
            {
                case ResourceType.Gold:
                    tPlayerChangeTypes.Add((int)PlayerAttributeType.Gold);
                    break;
                case ResourceType.Diamond:
                    tPlayerChangeTypes.Add((int)PlayerAttributeType.Diamond);
                    break;
                case ResourceType.Energy:
                    tPlayerChangeTypes.Add((int)PlayerAttributeType.CurrentEnergy);
                    break;
                // Experience can change level, so experience and level are requested together.
                case ResourceType.PlayerExp:
                    tPlayerChangeTypes.Add((int)PlayerAttributeType.Experience);
                    tPlayerChangeTypes.Add((int)PlayerAttributeType.Level);
                    break;
                case ResourceType.Honour:
                case ResourceType.Contribution:
				case ResourceType.VIPExp:
                    updatedPlayer = true;
                    break;
                case ResourceType.HeroExp:
                // HeroExp and BattleFieldFeat start no refresh here.
                case ResourceType.BattleFieldFeat:
                    break;
                case ResourceType.Item:
                    updatedBag = true;
                    break;
                case ResourceType.Hero:
                    tRefreshHeroCardData = true;
                    // Each Hero entry adds its own handbook entry with quality 0 at once, while
                    // the hero list request waits until after the loop.
                    HandBookData handBookData = new HandBookData();
                    handBookData.heroId = tData.Value1;
                    handBookData.quality = 0;
                    ViewHandBookData.AddNewHandBookData(handBookData);
                    break;
                default:
                    break;
            }
        }
        if (tPlayerChangeTypes.Count > 0)
        {
            PlayerAttributeData.RequestPlayerAttributeData(tPlayerChangeTypes);
        }
        if (updatedPlayer)
        {
            PlayerDetailData.refreshPlayerDetailData();
        }
        if (updatedBag)
        {
            BagData.RequestBagData();
        }
        if (tRefreshHeroCardData)
        {
            HeroCardData.requestHeroListData();
			
        }
 
        // The tips refresh event is raised on every call, even for an empty list that starts
        // nothing else.
        NotifyManager.RaiseEvent(MainCastleUIEvent.RefreshTips.ToString());
    }


    public static void updatePlayerResource(PlayerAttributeType pType)
    {
        PlayerAttributeData.RequestPlayerAttributeData(pType);
    }

    public static void updatePlayerResources(List<PlayerAttributeType> pTypes)
    {
        // Converts each type to its integer value and sends them all in one request.
        List<int> tTypes = new List<int>();
        foreach(ResourceType tType in pTypes)
        {
            tTypes.Add((int)tType);
        }
        PlayerAttributeData.RequestPlayerAttributeData(tTypes);
    }

    //刷新属性数据
    public static void UpdatePlayerResource(PlayerAttributeType pType, object value)
    {
        PlayerSingleAttributeData tSingleData = PlayerSingleAttributeData.GetInstance(pType, value);
        PlayerDetailData.UpdatePlayerSingleData(tSingleData);
    }

    //刷新属性数据
    public static void UpdatePlayerResource(ResourceData resourceData)
    {
        // GetInstance builds the attribute change from the resource, and the result is passed to
        // PlayerDetailData.UpdatePlayerSingleData.
        PlayerSingleAttributeData playerSingleAttributeData = PlayerSingleAttributeData.GetInstance(resourceData);
        PlayerDetailData.UpdatePlayerSingleData(playerSingleAttributeData);
    }

    //刷新玩家基本属性到PlayerDetailData
    public static void UpdatePlayerResourceByBaseData(PlayerBaseData tPlayerData)
    {
        // Pushes the five base values one at a time, with level before experience.
        UpdatePlayerResource(PlayerAttributeType.Gold, tPlayerData.golden);
        UpdatePlayerResource(PlayerAttributeType.Diamond, tPlayerData.diamond);
        UpdatePlayerResource(PlayerAttributeType.CurrentEnergy, tPlayerData.energy);
        UpdatePlayerResource(PlayerAttributeType.Level,tPlayerData.level);
        UpdatePlayerResource(PlayerAttributeType.Experience, tPlayerData.exp);
    }

}
