/*
 * Turns a JSON node holding a gift id, an activity block, a pickup state and resource lists into
 * an ActivitiesGetGiftData, and also offers RequestGiftData to send a gift id through
 * NetworkManager. parseData switches on the activity block's type and hands that block to the
 * matching per-activity parser. It then stores the new activity object in ActivitiesInfoData, so
 * parsing changes shared activity state as well as returning a result. The VIP kinds are also
 * pushed into VIPDetail. After that, the pickup state decides between reading the earned and spent
 * resource lists and opening a tip window.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class ActivitiesGetGiftData : BaseData
{
    public int nGiftId;
    /// <summary>
    /// Holds whichever ActivityDataBase subclass matched activityType; it stays null when the type
    /// falls to the default case.
    /// </summary>
    public ActivityDataBase mActiviityData;
    /// <summary>
    /// Only the value 1 makes parseData fill the earn and cost lists; any other value is shown as
    /// text in a tip window instead.
    /// </summary>
    public int nPickupState;

    /// <summary>
    /// parseData creates both lists before reading anything, so callers get empty lists rather than
    /// null when the pickup state is not 1 or a JSON list is absent.
    /// </summary>
    public List<ResourceData> mEarnList;
    public List<ResourceData> mCostList;

    /// <summary>
    /// Leaves both lists null; only parseData creates them, so an object built here directly must
    /// not be iterated before they are set.
    /// </summary>
    public ActivitiesGetGiftData()
    {

    }

    /// <summary>
    /// 活动充值领取体验GitfID
    /// </summary>
    /// <param name="nGiftID"></param>
    public static void RequestGiftData(int nGiftID)
    {
        JSONClass jsonClass = new JSONClass();
        jsonClass["giftId"] = nGiftID;

        // Message 17001 carries only the gift id; the method returns at once and parses no answer
        // itself.
        Singleton<NetworkManager>.Instance.sendData(17001, jsonClass);
        // DlgTipWait is opened right after sending, and nothing in this method closes it.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    /// <summary>
    /// The steps run in a fixed order: the activity block is parsed and stored before pickupState
    /// is read, so ActivitiesInfoData is updated even when the pickup result leads to the tip
    /// window.
    /// </summary>
    public static ActivitiesGetGiftData parseData(JSONNode pJsonNode)
    {
        ActivitiesGetGiftData _ActivitiesGetGiftData = new ActivitiesGetGiftData();
        _ActivitiesGetGiftData.mEarnList = new List<ResourceData>();
        _ActivitiesGetGiftData.mCostList = new List<ResourceData>();
        _ActivitiesGetGiftData.nGiftId = (int)pJsonNode["giftId"];
        JSONNode activitiesDataNode = pJsonNode["activityData"];
        // The number in activityType is cast straight to the enum; any number without a case below
        // reaches default.
        RechargeActivitiesType rechargeActivitiesType = (RechargeActivitiesType)(int)activitiesDataNode["activityType"];
        switch (rechargeActivitiesType)
        {
            case RechargeActivitiesType.FirstRecharge:
                {
                    _ActivitiesGetGiftData.mActiviityData = FirstRechargeData.parseData(activitiesDataNode);
                    // Fixed activity kinds are stored under their enum number as the key.
                    ActivitiesInfoData.UpdateActiviesData((int)RechargeActivitiesType.FirstRecharge, _ActivitiesGetGiftData.mActiviityData);
                    break;
                }
            case RechargeActivitiesType.Level:
                {
                    _ActivitiesGetGiftData.mActiviityData = LevelRewardData.parseData(activitiesDataNode);
                    ActivitiesInfoData.UpdateActiviesData((int)RechargeActivitiesType.Level, _ActivitiesGetGiftData.mActiviityData);
                    break;
                }
            case RechargeActivitiesType.Weekly:
                {
                    _ActivitiesGetGiftData.mActiviityData = WeeklyRewardData.parseData(activitiesDataNode);
                    ActivitiesInfoData.UpdateActiviesData((int)RechargeActivitiesType.Weekly, _ActivitiesGetGiftData.mActiviityData);
                    break;
                }
            case RechargeActivitiesType.Vip:
                {
                    _ActivitiesGetGiftData.mActiviityData = VipRewardData.parseData(activitiesDataNode);
                    ActivitiesInfoData.UpdateActiviesData((int)RechargeActivitiesType.Vip, _ActivitiesGetGiftData.mActiviityData);
                    // Vip data goes to two stores, ActivitiesInfoData and VIPDetail; the cast
                    // holds because VipRewardData.parseData returns that type.
                    VIPDetail.UpdateVIPRewardData((VipRewardData)_ActivitiesGetGiftData.mActiviityData);
                    break;
                }
            case RechargeActivitiesType.RechargeLimit:
                {
                    _ActivitiesGetGiftData.mActiviityData = RechargeLimitRewardData.parseData(activitiesDataNode);
                    ActivitiesInfoData.UpdateActiviesData((int)RechargeActivitiesType.RechargeLimit, _ActivitiesGetGiftData.mActiviityData);
                    break;
                }
            case RechargeActivitiesType.ConsumeLimit:
                {
                    _ActivitiesGetGiftData.mActiviityData = ConsumeLimitRewardData.parseData(activitiesDataNode);
                    ActivitiesInfoData.UpdateActiviesData((int)RechargeActivitiesType.ConsumeLimit, _ActivitiesGetGiftData.mActiviityData);
                    break;
                }
            case RechargeActivitiesType.Lottery:
                {
                    _ActivitiesGetGiftData.mActiviityData = ActivityLotteryData.parseData(activitiesDataNode);
                    ActivitiesInfoData.UpdateActiviesData((int)RechargeActivitiesType.Lottery, _ActivitiesGetGiftData.mActiviityData);
                    break;
                }
            case RechargeActivitiesType.AmountLimit:
                {
                    _ActivitiesGetGiftData.mActiviityData = AmountLimitRewardData.parseData(activitiesDataNode);
                    ActivitiesInfoData.UpdateActiviesData((int)RechargeActivitiesType.AmountLimit, _ActivitiesGetGiftData.mActiviityData);
                    break;
                }
            case RechargeActivitiesType.VipBuy:
                {
                    _ActivitiesGetGiftData.mActiviityData = VIPBuyData.parseData(activitiesDataNode);
                    ActivitiesInfoData.UpdateActiviesData((int)RechargeActivitiesType.VipBuy, _ActivitiesGetGiftData.mActiviityData);
                    // As with Vip, VipBuy data is also passed on to VIPDetail, and the cast
                    // matches the type VIPBuyData.parseData returns.
                    VIPDetail.UpdateVIPBuyData((VIPBuyData)_ActivitiesGetGiftData.mActiviityData);
                    break;
                }
            case RechargeActivitiesType.CommonLogin:
                {
                    CommonLoginData commonLoginData = CommonLoginData.parseData(activitiesDataNode);
                    _ActivitiesGetGiftData.mActiviityData = commonLoginData;
                    // The common kinds are keyed by their own activityId instead of the enum
                    // number, so two activities of the same common kind pass different keys.
                    ActivitiesInfoData.UpdateActiviesData((int)commonLoginData.mActivityID, commonLoginData);
                    break;
                }
            case RechargeActivitiesType.CommonTotalRecharge:
                {
                    CommonTotalRechargeData commonTotalRechargeData = CommonTotalRechargeData.parseData(activitiesDataNode);
                    _ActivitiesGetGiftData.mActiviityData = commonTotalRechargeData;
                    ActivitiesInfoData.UpdateActiviesData((int)commonTotalRechargeData.mActivityID, commonTotalRechargeData);
                    break;
                }
            case RechargeActivitiesType.CommonTotalConsume:
                {
                    CommonTotalConsumeData commonTotalConsumeData = CommonTotalConsumeData.parseData(activitiesDataNode);
                    _ActivitiesGetGiftData.mActiviityData = commonTotalConsumeData;
                    ActivitiesInfoData.UpdateActiviesData((int)commonTotalConsumeData.mActivityID, commonTotalConsumeData);
                    break;
                }
            case RechargeActivitiesType.CommonFirstDailyRecharge:
                {
                    CommonFirstDailyRechargeData commonFirstDailyRechargeData = CommonFirstDailyRechargeData.parseData(activitiesDataNode);
                    _ActivitiesGetGiftData.mActiviityData = commonFirstDailyRechargeData;
                    ActivitiesInfoData.UpdateActiviesData((int)commonFirstDailyRechargeData.mActivityID, commonFirstDailyRechargeData);
                    break;
                }
            case RechargeActivitiesType.CommonTotalDailyRecharge:
                {
                    CommonTotalDialyRechargeData commonTotalDialyRechargeData = CommonTotalDialyRechargeData.parseData(activitiesDataNode);
                    _ActivitiesGetGiftData.mActiviityData = commonTotalDialyRechargeData;
                    ActivitiesInfoData.UpdateActiviesData((int)commonTotalDialyRechargeData.mActivityID, commonTotalDialyRechargeData);
                    break;
                }
            default:
                // An unknown type is only logged: mActiviityData stays null and nothing is stored,
                // yet parsing goes on and the object is still returned.
                Debug.LogError("invalid activity type : " + rechargeActivitiesType);
                break;

        }

        _ActivitiesGetGiftData.nPickupState = (int)pJsonNode["pickupState"];
        // Example: pickupState 1 reads both resource lists; pickupState 3 skips them and passes
        // "3" to DlgTipNomal.
        if (_ActivitiesGetGiftData.nPickupState == 1)
        {
            // The as-cast yields null when the key is missing or is not an array, and that list is
            // then just left empty.
            var earnArray = pJsonNode["earnResourceList"] as JSONArray;
            if (earnArray != null)
            {
                foreach (JSONNode _Node in earnArray)
                {
                    ResourceData _ResourceData = ResourceData.ParseJson(_Node);
                    _ActivitiesGetGiftData.mEarnList.Add(_ResourceData);
                }
            }

            // Cost entries are read in the same way as earned ones, each through
            // ResourceData.ParseJson, in array order.
            var costArray = pJsonNode["costResourceList"] as JSONArray;
            if (costArray != null)
            {
                foreach (JSONNode _Node in costArray)
                {
                    ResourceData _ResourceData = ResourceData.ParseJson(_Node);
                    _ActivitiesGetGiftData.mCostList.Add(_ResourceData);
                }
            }
        }
        else
        {
            // The state number itself, turned into a string, goes to the tip window; both lists
            // stay empty in this branch.
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, _ActivitiesGetGiftData.nPickupState.ToString());
        }

        return _ActivitiesGetGiftData;
    }
}
