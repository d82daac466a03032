/*
 * Parses, sorts and replaces the main task list stored in DataManager, and requests and parses
 * main task rewards, in the same way as the daily task code. The difference is the sort, which
 * moves some finished tasks ahead of the others by a fixed weight.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class MainTaskData : BaseData
{
    public List<TaskData> TaskDataList;
    public static bool mShowPoint = false;

	public MainTaskData()
	{
		
	}
	public static void RequestMainTaskData()
	{
		Singleton<NetworkManager>.Instance.sendData(CMDs.MAIN_TASK, null);
	}
	
	public static MainTaskData parseMainTaskData(JSONNode pJsonNode)
	{
		MainTaskData tDailyTaskData = new MainTaskData();
		
		JSONArray tJaonArray = (JSONArray)(pJsonNode["taskDataList"]);
		
		tDailyTaskData.TaskDataList = new List<TaskData>();
		
		foreach(JSONNode t in tJaonArray)
		{
			tDailyTaskData.TaskDataList.Add(TaskData.ParseJson(t));
		}
		return tDailyTaskData;
	}

    /// <summary>
    /// Sorts in place. When both tasks are finished, the higher weight from getTaskWeightByID comes
    /// first. Equal weights fall through to the daily order: finished first, then ascending TaskId.
    /// For example, a finished task of weight 4 comes before a finished task of weight 0 even when
    /// its ID is larger.
    /// </summary>
    public static void MainTaskDataSort()
    {
        List<TaskData> itemList = Singleton<DataManager>.Instance.getData<MainTaskData>().TaskDataList;                
        itemList.Sort((left, right) =>
        {
			if (left.Complete == 1 && right.Complete == 1)
			{
				int leftTaskWeight = getTaskWeightByID(left.TaskId);
				int rightTaskWeight = getTaskWeightByID(right.TaskId);	
				if (leftTaskWeight > rightTaskWeight){
					return -1;
				}else if (leftTaskWeight < rightTaskWeight){
					return 1;
				}
				
			}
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
            	else if (left.TaskId == right.TaskId)
            	{
            		return 0;
            	}
            	else
            	{
            		return 1;
				}            	
            }
            else
            {
                return -1;
            }
        });
    }

    /// <summary>
    /// Clears and refills the stored list in place, so anything holding that list object sees the
    /// new tasks.
    /// </summary>
    public static void UpateMainTaskData(List<TaskData> tTaskDataList)
    {        
        List<TaskData> OldTaskDataLsit = Singleton<DataManager>.Instance.getData<MainTaskData>().TaskDataList;
        OldTaskDataLsit.Clear();
        foreach (TaskData it in tTaskDataList)
        {
            OldTaskDataLsit.Add(it);
        }
    }
    
	/// <summary>
	/// Only the four listed task IDs have a weight. Every other ID gets 0, which leaves its place
	/// to Complete and TaskId.
	/// </summary>
	private static int getTaskWeightByID(int pTaskID)
	{
		int weight = 0;
		switch(pTaskID)
		{
			case 90200168:
				weight = 5;
				break;
			case 90200022:
				weight = 4;
				break;
			case 90200172:
				weight = 3;
				break;
			case 90200240:
				weight = 2;
				break;
		}		
		return weight;
	}
}


public class MainTaskRewardData : BaseData
{
    public List<TaskData> TaskDataList;
    public List<ResourceData> TaskRewardList;

    public MainTaskRewardData()
    {
		
	}

	/// <summary>
	/// Sends only the network request and opens no dialog.
	/// </summary>
	public static void RequestMainTaskRewardData(int taskId){
        JSONClass jsonObject = new JSONClass();
        jsonObject["taskId"] = taskId;
        Singleton<NetworkManager>.Instance.sendData(CMDs.MAIN_TASK_REWARD, jsonObject);
    }
	
	/// <summary>
	/// Reads the updated main task list and the earned resources into two separate lists.
	/// </summary>
	public static MainTaskRewardData parseMainTaskData(JSONNode pJsonNode)
	{
        MainTaskRewardData tDailyTaskRewardData = new MainTaskRewardData();
		tDailyTaskRewardData.TaskDataList = new List<TaskData>();

        JSONArray tJaonArray = (JSONArray)(pJsonNode["taskDataList"]);

        foreach (JSONNode t in tJaonArray)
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
