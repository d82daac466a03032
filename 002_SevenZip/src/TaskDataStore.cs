/// <summary>
/// Indexes task metadata by task ID string. The static lookup fetches the store from DataManager
/// and returns null when the store or entry is absent. Reward strings are split into typed
/// TaskReward entries.
/// </summary>
public class TaskDataStore : BaseDataStore<TaskMetadata>
{
	public TaskDataStore ()
	{
	}

	protected override string getKey(TaskMetadata pMetadata)
	{
		return pMetadata.taskID.ToString();
	}

	public static TaskMetadata getTaskMetadata(int taskId)
	{
		TaskDataStore store = Singleton<DataManager>.Instance.getDataStore<TaskDataStore>();
		if(store != null)
		{
			object meta = store.getMetadataWithKey(taskId.ToString());
			if(meta != null)
			{
				return meta as TaskMetadata;
			}
		}
		return null;
	}

	public static System.Collections.Generic.List<TaskReward> getTaskRewardList(TaskMetadata pMeta)
	{
		System.Collections.Generic.List<TaskReward> retLst = new System.Collections.Generic.List<TaskReward>();
		foreach(string reward in pMeta.rewardList)
		{
			// Accepted forms are "type_value" or "type_id_value". For example "3_500" gives type 3
			// and value 500, and "5_101_2" gives id 101 and value 2. Other counts set only the
			// type, and failed parses leave 0.
			string[] values = reward.Split(new char[]{'_'});
			TaskReward taskReward = new TaskReward ();
			int resourceType = 0;
			int.TryParse(values[0], out resourceType);
			taskReward.SourceType = (ResourceType)resourceType;
			
			if(values.Length == 2)
			{
				int.TryParse(values[1], out taskReward.Value);
			}
			else if(values.Length == 3)
			{
				int.TryParse(values[1], out taskReward.Id);
				int.TryParse(values[2], out taskReward.Value);
			}
			
			retLst.Add(taskReward);
		}
		
		return retLst;
	}
}

public class TaskReward
{
	public ResourceType SourceType;
	public int Id;
	public int Value;
}
