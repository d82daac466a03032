/*
 * Holds the daily task list and parses the server's daily task and daily reward replies. The
 * static sort and update methods act on the DailyTaskData stored in DataManager, so that data must
 * already be parsed and registered. TaskData is the per-task record that the main task code also
 * uses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class DailyTaskData : BaseData
{
    public List<TaskData> TaskDataList;
    public static bool mShowPoint = false;

	public DailyTaskData()
	{
		
	}
	public static void RequestDailyTaskData()
	{
		Singleton<NetworkManager>.Instance.sendData(CMDs.DAILY_TASK, null);
	}
	
	public static DailyTaskData parseDailyTaskData(JSONNode pJsonNode)
	{
		DailyTaskData tDailyTaskData = new DailyTaskData();
		
		// The cast expects taskDataList to be a JSON array.
		JSONArray tJaonArray = (JSONArray)(pJsonNode["taskDataList"]);
		
		tDailyTaskData.TaskDataList = new List<TaskData>();
		
		foreach(JSONNode t in tJaonArray)
		{
			tDailyTaskData.TaskDataList.Add(TaskData.ParseJson(t));
		}
		return tDailyTaskData;
	}

    /// <summary>
    /// Sorts in place, with finished tasks first (higher Complete before lower) and then ascending
    /// TaskId. For example, unfinished tasks 5 and 1 and finished task 3 end up in the order 3, 1,
    /// 5.
    /// </summary>
    public static void TaskDataListSort()
    {
        List<TaskData> itemList = Singleton<DataManager>.Instance.getData<DailyTaskData>().TaskDataList;        
        itemList.Sort((left, right) =>
        {           
            if (left.Complete < right.Complete)
            {
                return 1;
            }
            else if (left.Complete == right.Complete)
            {
                if (left.TaskId < right.TaskId)
                {
                    return -1;
                }
                else if (left.TaskId > right.TaskId)
                {
                    return 1;
                }
                else {
                    return 0;
                }
            }
            else
            {
                return -1;
            }
        });
    }

    /// <summary>
    /// Replaces the contents of the stored list, not the list object, so anything holding that list
    /// sees the new tasks.
    /// </summary>
    public static void UpdateTaskDataList(List<TaskData> tTaskDataList)
    {        
        List<TaskData> OldTaskDataLsit = Singleton<DataManager>.Instance.getData<DailyTaskData>().TaskDataList;
        OldTaskDataLsit.Clear();
        foreach (TaskData it in tTaskDataList)
        {
            OldTaskDataLsit.Add(it);
        }
    }
}

public class TaskData: BaseData
{
    public int TaskId;
    public int Value;
    public int Complete;

    public TaskData()
    {

    }

    /// <summary>
    /// Fields are set through SimpleJSON's implicit conversions to int.
    /// </summary>
    public static TaskData ParseJson(JSONNode pJsonNode)
    {
        TaskData tTaskData = new TaskData()
        {
            TaskId = pJsonNode["taskId"],
            Value = pJsonNode["value"],
            Complete = pJsonNode["complete"]
        };
        return tTaskData;
    }
}

public class DailyTaskRewardData : BaseData
{
    public List<TaskData> TaskDataList;
    public List<ResourceData> TaskRewardList;

	public DailyTaskRewardData()
	{
		
	}

	/// <summary>
	/// Opens a waiting dialog while the claim request is out.
	/// </summary>
	public static void RequestDailyTaskRewardData(int taskId){
        JSONClass jsonObject = new JSONClass();
        jsonObject["taskId"] = taskId;
        Singleton<NetworkManager>.Instance.sendData(CMDs.DAILY_TASK_REWARD, jsonObject);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }
	
	/// <summary>
	/// Reads the updated task list and the resources earned from the claimed reward into two
	/// separate lists.
	/// </summary>
	public static DailyTaskRewardData parseDailyTaskData(JSONNode pJsonNode)
	{
		DailyTaskRewardData tDailyTaskRewardData = new DailyTaskRewardData();		
		tDailyTaskRewardData.TaskDataList = new List<TaskData>();
		
		JSONArray tJaonArray = (JSONArray)(pJsonNode["taskDataList"]);
		
		foreach(JSONNode t in tJaonArray)
		{
			tDailyTaskRewardData.TaskDataList.Add(TaskData.ParseJson(t));
		}

        tDailyTaskRewardData.TaskRewardList = new List<ResourceData>();

        JSONArray tJaonArrayG = (JSONArray)(pJsonNode["earnResourceList"]);

        foreach (JSONNode t in tJaonArrayG)
        {
            tDailyTaskRewardData.TaskRewardList.Add(ResourceData.ParseJson(t));
        }

		return tDailyTaskRewardData;
	}    
}
