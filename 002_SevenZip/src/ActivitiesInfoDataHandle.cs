/*
 * Keeps the recharge-activity countdown timer in step with server data. handleCorrect stores the
 * parsed activity list, then JudgeCountDown decides whether the shared TimerManager timer should
 * run and, if so, installs countDownHandle as its callback. Each callback walks the same stored
 * list and lowers the remaining time of every recognised activity by one. Both walks get an
 * activity's type from one of two metadata stores, chosen by its ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivitiesInfoDataHandle : BaseDataHandler 
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		ActivitiesInfoData mData = ActivitiesInfoData.parseData (pJsonNode);
		Singleton<DataManager>.Instance.setData<ActivitiesInfoData>(mData);
		// The countdown check runs after the new data is stored, because JudgeCountDown reads the
		// activity list back from DataManager rather than taking mData.
		JudgeCountDown();

		RaiseEvent(MainCastleUIEvent.RefreshTips.ToString());
		RaiseEvent(RechargeActivitiesEvent.RechargeActivitiesInfoResponse.ToString());
	}

	/// <summary>
	/// Starts the activity timer as soon as any recognised activity has time left, and otherwise
	/// stops it. The check sits inside the loop and the typed variables keep their last value, so
	/// it is cumulative. With a Level entry at 0 followed by a CommonLogin entry at 30, the first
	/// pass calls stopActivitiesTimer and the second starts the timer and returns. An empty list
	/// calls neither.
	/// </summary>
	public static void JudgeCountDown()
	{
		ActivitiesInfoData rSection = Singleton<DataManager>.Instance.getData<ActivitiesInfoData>();
		LevelRewardData rLevelData = null;
		RechargeLimitRewardData rRechargeLimitData = null;
		ConsumeLimitRewardData rConsumeLimitData = null;
		DailyRechargeData rDailyRechargeData = null;
		CommonLoginData rCommonLoginData = null;
		CommonTotalConsumeData rCommonTotalConsumeData = null;
		CommonTotalRechargeData rCommonTotalRechargeData = null;
		CommonFirstDailyRechargeData rCommonFirstDailyRechargeData = null;
		CommonTotalDialyRechargeData rCommonTotalDialyRechargeData = null;
		// All CommonDailyRecharge activities are collected because several can be present at once;
		// every other type keeps only the last one seen.
		List<CommonDailyRechargeBaseData> rCommonDayRechargeDataList = new List<CommonDailyRechargeBaseData>();
		foreach (int rID in rSection.mActivityDataList.Keys)
		{
			RechargeActivitiesType rType = RechargeActivitiesType.None;
			// IDs below 20 are looked up in RechargeActivitiesDataStore and IDs of 20 or more in
			// RechargeActivitiesNewDataStore; an ID with no metadata keeps type None and matches
			// no branch below.
			if (rID < 20)
			{
				if (RechargeActivitiesDataStore.getDataByID (rID) != null) {
					rType = (RechargeActivitiesType)RechargeActivitiesDataStore.getDataByID (rID).giftType;
				}
			} 
			else 
			{
				if (RechargeActivitiesNewDataStore.getDataByID (rID) != null) {
					rType = (RechargeActivitiesType)RechargeActivitiesNewDataStore.getDataByID (rID).giftType;
				}
			}
			if (rType == RechargeActivitiesType.Level)
			{
				// The as cast yields null when the stored data is of another class, and the null
				// checks below then treat that activity as having no time left.
				rLevelData = ActivitiesInfoData.GetActiviesData(rID) as LevelRewardData;
			}
			if (rType == RechargeActivitiesType.RechargeLimit)
			{
				rRechargeLimitData = ActivitiesInfoData.GetActiviesData(rID) as RechargeLimitRewardData;
			}
			if (rType == RechargeActivitiesType.ConsumeLimit)
			{
				rConsumeLimitData = ActivitiesInfoData.GetActiviesData(rID) as ConsumeLimitRewardData;
			}
			if (rType == RechargeActivitiesType.DailyRecharge)
			{
				rDailyRechargeData = ActivitiesInfoData.GetActiviesData(rID) as DailyRechargeData;
			}
			if (rType == RechargeActivitiesType.CommonLogin)
			{
				rCommonLoginData = ActivitiesInfoData.GetActiviesData(rID) as CommonLoginData;
			}
			if (rType == RechargeActivitiesType.CommonTotalConsume)
			{
				rCommonTotalConsumeData = ActivitiesInfoData.GetActiviesData(rID) as CommonTotalConsumeData;
			}
			if (rType == RechargeActivitiesType.CommonTotalRecharge)
			{
				rCommonTotalRechargeData = ActivitiesInfoData.GetActiviesData(rID) as CommonTotalRechargeData;
			}
			if (rType == RechargeActivitiesType.CommonDailyRecharge)
			{
				rCommonDayRechargeDataList.Add(ActivitiesInfoData.GetActiviesData(rID) as CommonDailyRechargeBaseData);
			}
			if (rType == RechargeActivitiesType.CommonFirstDailyRecharge)
			{
				rCommonFirstDailyRechargeData = ActivitiesInfoData.GetActiviesData(rID) as CommonFirstDailyRechargeData;
			}
			if (rType == RechargeActivitiesType.CommonTotalDailyRecharge)
			{
				rCommonTotalDialyRechargeData = ActivitiesInfoData.GetActiviesData(rID) as CommonTotalDialyRechargeData;
			}

            if ((rLevelData != null && rLevelData.nLeftTime > 0)
				|| (rRechargeLimitData != null && rRechargeLimitData.nLeftTime > 0)
				|| (rConsumeLimitData != null && rConsumeLimitData.nLeftTime > 0)
				|| (rDailyRechargeData != null && rDailyRechargeData.mLeftTime > 0)
				|| (rCommonLoginData != null && rCommonLoginData.mLeftTime > 0)
				|| (rCommonTotalConsumeData != null && rCommonTotalConsumeData.mLeftTime > 0)
				|| (rCommonTotalRechargeData != null && rCommonTotalRechargeData.mLeftTime > 0)
				|| (rCommonFirstDailyRechargeData != null && rCommonFirstDailyRechargeData.mLeftTime > 0)
                || (rCommonTotalDialyRechargeData != null && rCommonTotalDialyRechargeData.mLeftTime > 0)
				|| (bCommonDailyRechargeNeedCount(rCommonDayRechargeDataList)))
			{
				// The callback is installed before the timer starts, and the return leaves the
				// remaining IDs unchecked once one running countdown is found.
				Singleton <TimerManager>.Instance.ActivitiesCountDown = countDownHandle;
				Singleton <TimerManager>.Instance.startActivitiesTimer();
				return;
			}
			else
			{
				Singleton <TimerManager>.Instance.stopActivitiesTimer();
			}
		}
	}

	/// <summary>
	/// Returns true if at least one collected daily-recharge activity has positive remaining time;
	/// an empty list gives false.
	/// </summary>
	private static bool bCommonDailyRechargeNeedCount(List<CommonDailyRechargeBaseData> pDataList)
	{
		foreach (CommonDailyRechargeBaseData rData in pDataList)
		{
			if (rData.mLeftTime > 0)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Timer callback that decrements the remaining time of each recognised activity by one per
	/// call, never below zero. It returns at once when no ActivitiesInfoData is stored, and it does
	/// not stop the timer itself.
	/// </summary>
	private static void countDownHandle()
	{
		ActivitiesInfoData rSection = Singleton<DataManager>.Instance.getData<ActivitiesInfoData>();
		if (rSection == null)
		{
			return;
		}

		LevelRewardData rLevelData = null;
		RechargeLimitRewardData rRechargeLimitData = null;
		ConsumeLimitRewardData rConsumeLimitData = null;
		DailyRechargeData rDailyRechargeData = null;
		CommonLoginData rCommonLoginData = null;
		CommonTotalConsumeData rCommonTotalConsumeData = null;
		CommonTotalRechargeData rCommonTotalRechargeData = null;
		CommonFirstDailyRechargeData rCommonFirstDailyRechargeData = null;
		CommonTotalDialyRechargeData rCommonTotalDialyRechargeData = null;
		List<CommonDailyRechargeBaseData> rCommonDayRechargeDataList = new List<CommonDailyRechargeBaseData>();
		foreach (int rID in rSection.mActivityDataList.Keys)
		{
			// The default FirstRecharge matches none of the types handled below, so an ID without
			// metadata is logged and then skipped.
			RechargeActivitiesType rType = RechargeActivitiesType.FirstRecharge;
			if (rID < 20)
			{
				if (RechargeActivitiesDataStore.getDataByID (rID) != null) {
					rType = (RechargeActivitiesType)RechargeActivitiesDataStore.getDataByID (rID).giftType;
				} else {
					Debugger.print("RechargeActivitiesMetadata is null, ActivityID:" + rID);
				}
			} 
			else 
			{
				if (RechargeActivitiesNewDataStore.getDataByID (rID) != null) {
					rType = (RechargeActivitiesType)RechargeActivitiesNewDataStore.getDataByID (rID).giftType;
				} else {
					Debugger.print("RechargeActivitiesNewMetadata is null, ActivityID:" + rID);
				}
			}

			if (rType == RechargeActivitiesType.Level)
			{
				rLevelData = ActivitiesInfoData.GetActiviesData(rID) as LevelRewardData;
				if (rLevelData != null && rLevelData.nLeftTime > 0)
				{
					// The > 0 guard keeps remaining time from going negative; an entry already at
					// 0 stays at 0.
					rLevelData.nLeftTime--;
				}
			}
			if (rType == RechargeActivitiesType.RechargeLimit)
			{
				rRechargeLimitData = ActivitiesInfoData.GetActiviesData(rID) as RechargeLimitRewardData;
				if (rRechargeLimitData != null && rRechargeLimitData.nLeftTime > 0)
				{
					rRechargeLimitData.nLeftTime--;
				}
			}
			if (rType == RechargeActivitiesType.ConsumeLimit)
			{
				rConsumeLimitData = ActivitiesInfoData.GetActiviesData(rID) as ConsumeLimitRewardData;
				if (rConsumeLimitData != null && rConsumeLimitData.nLeftTime > 0)
				{
					rConsumeLimitData.nLeftTime--;
				}
			}
			if (rType == RechargeActivitiesType.DailyRecharge)
			{
				rDailyRechargeData = ActivitiesInfoData.GetActiviesData(rID) as DailyRechargeData;
				if (rDailyRechargeData != null && rDailyRechargeData.mLeftTime > 0)
				{
					rDailyRechargeData.mLeftTime--;
				}
			}
			if (rType == RechargeActivitiesType.CommonLogin)
			{
				rCommonLoginData = ActivitiesInfoData.GetActiviesData(rID) as CommonLoginData;
				if (rCommonLoginData != null && rCommonLoginData.mLeftTime > 0)
				{
					rCommonLoginData.mLeftTime--;
				}
			}
			if (rType == RechargeActivitiesType.CommonTotalConsume)
			{
				rCommonTotalConsumeData = ActivitiesInfoData.GetActiviesData(rID) as CommonTotalConsumeData;
				if (rCommonTotalConsumeData != null && rCommonTotalConsumeData.mLeftTime > 0)
				{
					rCommonTotalConsumeData.mLeftTime--;
				}
			}
			if (rType == RechargeActivitiesType.CommonTotalRecharge)
			{
				rCommonTotalRechargeData = ActivitiesInfoData.GetActiviesData(rID) as CommonTotalRechargeData;
				if (rCommonTotalRechargeData != null && rCommonTotalRechargeData.mLeftTime > 0)
				{
					rCommonTotalRechargeData.mLeftTime--;
				}
			}
			if (rType == RechargeActivitiesType.CommonDailyRecharge)
			{
				// Each daily-recharge entry is decremented on its own here, so no list is needed
				// as in JudgeCountDown.
				CommonDailyRechargeBaseData rData = ActivitiesInfoData.GetActiviesData(rID) as CommonDailyRechargeBaseData;
				if (rData != null && rData.mLeftTime > 0)
				{
					rData.mLeftTime--;
				}
			}
			if (rType == RechargeActivitiesType.CommonFirstDailyRecharge)
			{
				rCommonFirstDailyRechargeData = ActivitiesInfoData.GetActiviesData(rID) as CommonFirstDailyRechargeData;
				if (rCommonFirstDailyRechargeData != null && rCommonFirstDailyRechargeData.mLeftTime > 0)
				{
					rCommonFirstDailyRechargeData.mLeftTime--;
				}
			}
			if (rType == RechargeActivitiesType.CommonTotalDailyRecharge)
			{
				rCommonTotalDialyRechargeData = ActivitiesInfoData.GetActiviesData(rID) as CommonTotalDialyRechargeData;
				if (rCommonTotalDialyRechargeData != null && rCommonTotalDialyRechargeData.mLeftTime > 0)
				{
					rCommonTotalDialyRechargeData.mLeftTime--;
				}					
			}			
		}
	}
}
