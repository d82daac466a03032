/*
 * Holds the client's parsed activity state and answers lookups and red-dot queries against it.
 * RequestActivitiesData only sends the request, and parseData turns a reply into a new instance.
 * The static helpers read whichever instance DataManager returns from getData, so they find
 * nothing until one has been stored there. Each parsed activity becomes one entry in
 * mActivityDataList, and UpdateActiviesData swaps entries in place when a later reply, such as a
 * lottery draw, brings fresh data. bShowRedPoint resolves an ID to a type through the metadata
 * stores and asks the matching data object; bAllShowRedPoint runs it over every key.
 */
using SimpleJSON;
using System.Collections.Generic;

public class ActivitiesInfoData : BaseData
{
	//活动功能
	//注意:此处为解析后的客服端真正使用的数据

	public int mTodayRecharge; //客户端记录 当日充值金额

	/// <summary>
	/// The fixed activity types are keyed by their enum value and the Common ones by mActivityID,
	/// so both kinds share one key space.
	/// </summary>
	public Dictionary<int, ActivityDataBase> mActivityDataList; //当前活动数据列表

	public ActivitiesInfoData()
	{
	}

	//请求活动数据
	public static void RequestActivitiesData()
	{
		// Only sends the request with no body; nothing here waits for or reads the reply.
		Singleton<NetworkManager>.Instance.sendData(17000, null);
	}

	//解析活动数据列表
	//返回值:解析后的activitiesInfo
	public static ActivitiesInfoData parseData(JSONNode pJsonNode)
	{
		// Each call builds a fresh instance and dictionary, so nothing from an earlier parse
		// carries over.
		ActivitiesInfoData activitiesInfo = new ActivitiesInfoData();
		activitiesInfo.mActivityDataList = new Dictionary<int, ActivityDataBase>();

		JSONArray activitiesDataList = pJsonNode["activityDataList"].AsArray;

		foreach (JSONNode activityJson in activitiesDataList)
		{
			// The numeric activityType field is cast straight to the enum. A number with no case
			// below falls to default, which logs it and skips that entry.
			RechargeActivitiesType activityType = (RechargeActivitiesType)(int)activityJson["activityType"];

			switch (activityType)
			{
				case RechargeActivitiesType.FirstRecharge:
					FirstRechargeData firstRecharge = FirstRechargeData.parseData(activityJson);
					// Dictionary.Add throws on an existing key, so each fixed type can appear at
					// most once per reply. A Common activity whose mActivityID equals a fixed
					// type's enum value would collide in the same way.
					activitiesInfo.mActivityDataList.Add((int)RechargeActivitiesType.FirstRecharge, firstRecharge);
					break;
				case RechargeActivitiesType.Level:
					LevelRewardData levelReward = LevelRewardData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add((int)RechargeActivitiesType.Level, levelReward);
					break;
				case RechargeActivitiesType.Weekly:
					WeeklyRewardData weeklyReward = WeeklyRewardData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add((int)RechargeActivitiesType.Weekly, weeklyReward);
					break;
				case RechargeActivitiesType.Vip:
					VipRewardData vipReward = VipRewardData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add((int)RechargeActivitiesType.Vip, vipReward);
					break;
				case RechargeActivitiesType.RechargeLimit:
					RechargeLimitRewardData rechargeLimitReward = RechargeLimitRewardData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add((int)RechargeActivitiesType.RechargeLimit, rechargeLimitReward);
					break;
				case RechargeActivitiesType.ConsumeLimit:
					ConsumeLimitRewardData consumeLimitReward = ConsumeLimitRewardData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add((int)RechargeActivitiesType.ConsumeLimit, consumeLimitReward);
					break;
				case RechargeActivitiesType.Lottery:
					ActivityLotteryData lotteryData = ActivityLotteryData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add((int)RechargeActivitiesType.Lottery, lotteryData);
					break;
				case RechargeActivitiesType.AmountLimit:
					AmountLimitRewardData amountLimitReward = AmountLimitRewardData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add((int)RechargeActivitiesType.AmountLimit, amountLimitReward);
					break;
				case RechargeActivitiesType.VipBuy:
					VIPBuyData vipbuyData = VIPBuyData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add((int)RechargeActivitiesType.VipBuy, vipbuyData);
					break;
				case RechargeActivitiesType.LevelUpdate:
					LevelUpdateData levelData = LevelUpdateData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add((int)RechargeActivitiesType.LevelUpdate, levelData);
					break;
				case RechargeActivitiesType.DailyRecharge:
					DailyRechargeData dailyRecharge = DailyRechargeData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add((int)RechargeActivitiesType.DailyRecharge, dailyRecharge);
					break;
				case RechargeActivitiesType.InviteCode:
					InviteCodeData inviteCode = InviteCodeData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add((int)RechargeActivitiesType.InviteCode, inviteCode);
					break;
				case RechargeActivitiesType.CommonLogin:
					CommonLoginData commonLogin = CommonLoginData.parseData(activityJson);
					// Common activities can occur many times, each keyed by its own mActivityID.
					activitiesInfo.mActivityDataList.Add(commonLogin.mActivityID, commonLogin);
					break;
				case RechargeActivitiesType.CommonTotalRecharge:
					CommonTotalRechargeData commonTotalRecharge = CommonTotalRechargeData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add(commonTotalRecharge.mActivityID, commonTotalRecharge);
					break;
				case RechargeActivitiesType.CommonTotalConsume:
					CommonTotalConsumeData commonTotalConsume = CommonTotalConsumeData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add(commonTotalConsume.mActivityID, commonTotalConsume);
					break;
				case RechargeActivitiesType.CommonDailyRecharge:
					CommonDailyRechargeData commonDailyRecharge = CommonDailyRechargeData.parseData(activityJson);
					// One JSON entry expands into several. The daily total goes to mTodayRecharge,
					// and each sub-record is stored under its own mActivityID, so lookups later
					// find CommonDailyRechargeBaseData objects rather than the container.
					activitiesInfo.mTodayRecharge = commonDailyRecharge.mDailyRecharge;
					foreach (CommonDailyRechargeBaseData commonDrData in commonDailyRecharge.mCommonDailyRechargeDataList)
					{
						activitiesInfo.mActivityDataList.Add(commonDrData.mActivityID, commonDrData);
					}
					break;
				case RechargeActivitiesType.CommonFirstDailyRecharge:
					CommonFirstDailyRechargeData commonFrsData = CommonFirstDailyRechargeData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add(commonFrsData.mActivityID, commonFrsData);
					break;
				case RechargeActivitiesType.CommonTotalDailyRecharge:
					CommonTotalDialyRechargeData commonTDR = CommonTotalDialyRechargeData.parseData(activityJson);
					activitiesInfo.mActivityDataList.Add(commonTDR.mActivityID, commonTDR);
					break;
				default:
					// Types with no case here, Arthas among them, are logged and not stored.
					UnityEngine.Debug.LogError("invalid activity type : " + activityType);
					break;
			}
		}

		return activitiesInfo;
	}

	//根据Id获取活动数据
	public static ActivityDataBase GetActiviesData(int pActivityID)
	{
		// Returns null both when no ActivitiesInfoData has been stored and when the ID is not a
		// key.
		ActivitiesInfoData data = Singleton<DataManager>.Instance.getData<ActivitiesInfoData>();
		if (data == null)
		{
			return null;
		}
		else
		{
			if (data.mActivityDataList.ContainsKey(pActivityID))
			{
				return data.mActivityDataList[pActivityID];
			}
			return null;
		}
	}

	//更新活动数据
	public static void UpdateActiviesData(int pActivityID, ActivityDataBase pData)
	{
		ActivitiesInfoData data = Singleton<DataManager>.Instance.getData<ActivitiesInfoData>();

		// Only replaces the value under an existing key; an ID not already present is ignored, so
		// this never adds activities.
		if (data.mActivityDataList.ContainsKey(pActivityID))
		{
			data.mActivityDataList[pActivityID] = pData;
		}
	}

	//是否有活动需要显示红点
	public static bool bAllShowRedPoint()
	{
		ActivitiesInfoData data = Singleton<DataManager>.Instance.getData<ActivitiesInfoData>();

		// Stops at the first key whose dot should show; each check fetches the entry again by key
		// through GetActiviesData.
		foreach (int eActType in data.mActivityDataList.Keys)
		{
			if (bShowRedPoint(eActType)) return true;
		}
		return false;
	}

	/// <summary>
	/// Resolves the ID to an activity type and asks the stored object of that type whether to show
	/// its dot. IDs below 20 are looked up in RechargeActivitiesDataStore and all others in
	/// RechargeActivitiesNewDataStore, so ID 5 uses the first store and ID 25 the second. The type
	/// comes from the metadata's giftType, not from the stored object's class.
	/// </summary>
	public static bool bShowRedPoint(int pActivityID)
	{
		bool bShowRedPoint = false;
		ActivityDataBase activityData = GetActiviesData(pActivityID);
		// An ID with no stored data gives false before any metadata lookup, even for the Arthas
		// case below, which does not use this object.
		if (activityData == null)
		{
			return false;
		}

		// This is the fallback when no metadata row is found: the ID is then treated as
		// FirstRecharge. The as-cast below then gives null, and so false, unless the stored object
		// really is FirstRechargeData.
		RechargeActivitiesType activityType = RechargeActivitiesType.FirstRecharge;
		if (pActivityID < 20)
		{
			RechargeActivitiesMetadata rechargeActivity = RechargeActivitiesDataStore.getDataByID(pActivityID);
			if (rechargeActivity != null)
			{
				activityType = (RechargeActivitiesType)rechargeActivity.giftType;
			}
		}
		else
		{
			RechargeActivitiesNewMetadata rechargeActivity = RechargeActivitiesNewDataStore.getDataByID(pActivityID);
			if (rechargeActivity != null)
			{
				activityType = (RechargeActivitiesType)rechargeActivity.giftType;
			}
		}
		switch (activityType)
		{
			case RechargeActivitiesType.FirstRecharge:
				// Each case uses an as-cast, so a stored object whose class does not match the
				// metadata's type yields false instead of throwing.
				FirstRechargeData firstRecharge = activityData as FirstRechargeData;
				if (firstRecharge != null)
				{
					bShowRedPoint = firstRecharge.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.Level:
				LevelRewardData levelReward = activityData as LevelRewardData;
				if (levelReward != null)
				{
					bShowRedPoint = levelReward.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.Weekly:
				WeeklyRewardData weeklyReward = activityData as WeeklyRewardData;
				if (weeklyReward != null)
				{
					bShowRedPoint = weeklyReward.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.Vip:
				VipRewardData vipReward = activityData as VipRewardData;
				if (vipReward != null)
				{
					bShowRedPoint = vipReward.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.RechargeLimit:
				RechargeLimitRewardData rechargeLimitReward = activityData as RechargeLimitRewardData;
				if (rechargeLimitReward != null)
				{
					bShowRedPoint = rechargeLimitReward.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.ConsumeLimit:
				ConsumeLimitRewardData consumeLimitReward = activityData as ConsumeLimitRewardData;
				if (consumeLimitReward != null)
				{
					bShowRedPoint = consumeLimitReward.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.Lottery:
				ActivityLotteryData lotteryData = activityData as ActivityLotteryData;
				if (lotteryData != null)
				{
					bShowRedPoint = lotteryData.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.AmountLimit:
				AmountLimitRewardData amountLimitReward = activityData as AmountLimitRewardData;
				if (amountLimitReward != null)
				{
					bShowRedPoint = amountLimitReward.bShowRedPoint();
				}
				break;
			// Does not use the stored object for this case. The dot shows when either of the two
			// VIP gifts that UIArthasPanel shows (17, and 19 with the avatar) has state 1. Any other
			// gift ID, or VIP data that is absent, gives false.
			case RechargeActivitiesType.Arthas:
				VipRewardData vipData = VIPDetail.GetVIPRewardData();
				if (vipData != null)
				{
					foreach (ActivityGiftData gift in vipData.mGiftList)
					{
						if (gift.nGiftId == 17 ||
							gift.nGiftId == 19)
						{
							if (gift.nGiftState == 1)
							{
								bShowRedPoint = true;
							}
						}
					}
				}
				break;
			case RechargeActivitiesType.LevelUpdate:
				LevelUpdateData levelData = activityData as LevelUpdateData;
				if (levelData != null)
				{
					bShowRedPoint = levelData.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.DailyRecharge:
				DailyRechargeData dailyRecharge = activityData as DailyRechargeData;
				if (dailyRecharge != null)
				{
					bShowRedPoint = dailyRecharge.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.InviteCode:
				InviteCodeData inviteCode = activityData as InviteCodeData;
				if (inviteCode != null)
				{
					bShowRedPoint = inviteCode.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.CommonLogin:
				CommonLoginData commonLogin = activityData as CommonLoginData;
				if (commonLogin != null)
				{
					bShowRedPoint = commonLogin.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.CommonTotalRecharge:
				CommonTotalRechargeData commonTotalRecharge = activityData as CommonTotalRechargeData;
				if (commonTotalRecharge != null)
				{
					bShowRedPoint = commonTotalRecharge.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.CommonTotalConsume:
				CommonTotalConsumeData commonTotalConsume = activityData as CommonTotalConsumeData;
				if (commonTotalConsume != null)
				{
					bShowRedPoint = commonTotalConsume.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.CommonDailyRecharge:
				// Matches the per-record objects that parseData stores for this type, not the
				// CommonDailyRechargeData container.
				CommonDailyRechargeBaseData commonDailyRecharge = activityData as CommonDailyRechargeBaseData;
				if (commonDailyRecharge != null)
				{
					bShowRedPoint = commonDailyRecharge.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.CommonFirstDailyRecharge:
				CommonFirstDailyRechargeData commonFirstDailyRecharge = activityData as CommonFirstDailyRechargeData;
				if (commonFirstDailyRecharge != null)
				{
					bShowRedPoint = commonFirstDailyRecharge.bShowRedPoint();
				}
				break;
			case RechargeActivitiesType.CommonTotalDailyRecharge:
				CommonTotalDialyRechargeData commonTotalDialyRecharge = activityData as CommonTotalDialyRechargeData;
				if (commonTotalDialyRecharge != null)
				{
					bShowRedPoint = commonTotalDialyRecharge.bShowRedPoint();
				}
				break;
			default:
				bShowRedPoint = false;
				break;
		}

		return bShowRedPoint;
	}
}
