/*
 * Fills one task row and handles its buttons. Init shows the task's icon, name and description,
 * then picks one of three states: reward ready, not started or in progress. It also lays out
 * reward icons, reusing icon objects from earlier calls. OnGetButton claims the reward of a
 * completed daily or main task, and OnGoToButton opens the task's linked window; both rely on Init
 * having stored the task and its metadata.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskItem : MonoBehaviour {

    public UILabel TaskName;
    public UILabel Describle;
    public UILabel UnconditionLabel;
    public UILabel ProgressLabel;
    public UITexture TaskIcon;
    public UISprite TaskBGSprite;

    public GameObject GetRewardGroup;
    public GameObject UnconditionGroup;
    public UIButton ConditionButton;

    public GameObject ProgressGroup;
    public UITable   RewardTable;

    private GameObject RewardIconPref;

    private TaskMetadata m_metadata;

    private TaskType m_currentTaskType;

	private TaskData mTaskData;

    public void Init(TaskData taskData , TaskType taskType)
    {
        m_currentTaskType = taskType;
		mTaskData = taskData;        
		m_metadata = TaskDataStore.getTaskMetadata(taskData.TaskId);
        // Without metadata the row keeps whatever it showed before.
        if (m_metadata == null)
        {
            Debug.LogError("Can't Finde TaskMetadata! TaskID:" + taskData.TaskId);
            return;
        }
		TaskIcon.mainTexture = ResourceLoader.loadTaskIcon(m_metadata.taskIcon);

        TaskName.text = Localization.Get(m_metadata.taskNameID.ToString());
        Describle.text = Localization.Get(m_metadata.taskDescriptionID.ToString());
        TaskBGSprite.spriteName = taskData.Complete == 1 ? "tongyong_touminghui02" : "tujian_background_kapai02";
        if (taskData.Complete == 1)
        {
            UnconditionGroup.SetActive(false);
            ProgressGroup.SetActive(false);
            GetRewardGroup.SetActive(true);
        }
        else if (taskData.Value == 0)
        {
            UnconditionGroup.SetActive(true);
            GetRewardGroup.SetActive(false);
            ProgressGroup.SetActive(false);
			ConditionButton.gameObject.SetActive(true);
			// These two task IDs show the TimeAccess text instead of a go-to button.
			if (taskData.TaskId == 90200166 || taskData.TaskId == 90200167)
			{
				UnconditionLabel.text = Localization.Get("TimeAccess");
				ConditionButton.gameObject.SetActive(false);
			}
        }
        else
        {
            // Shows progress as value over target, for example 3/10.
            ProgressLabel.text = taskData.Value + "/" + m_metadata.taskCount.ToString();

            UnconditionGroup.SetActive(false);
            GetRewardGroup.SetActive(false);
            ProgressGroup.SetActive(true);
        }

        //获得奖励 icon  
        RewardIconPref = (GameObject)Resources.Load("UIs/Task/RewardIcon");        
		
		List<TaskReward> tTaskRewardList = TaskDataStore.getTaskRewardList(m_metadata);
		// Icons are pooled: with four icons from an earlier call and two rewards now, icons 0 and
		// 1 are refilled and icons 2 and 3 are hidden below.
		for (int i = 0; i < tTaskRewardList.Count; i++)
        {
			if (i < mInstanceList.Count)
			{
				var item = mInstanceList[i];
				item.InitIcon(tTaskRewardList[i]);
					
				mInstanceList[i].gameObject.SetActive(true);
			}
			else
			{
	            var go = NGUITools.AddChild(RewardTable.gameObject, RewardIconPref);
	            TaskRewardIcon script = go.GetComponent<TaskRewardIcon>();
				script.InitIcon(tTaskRewardList[i]);
				mInstanceList.Add(script);
			}	
        }
		
		if (tTaskRewardList.Count < mInstanceList.Count)
		{
			for (int i = tTaskRewardList.Count; i < mInstanceList.Count; i++)
			{
				mInstanceList[i].gameObject.SetActive(false);
			}
		}
		
        // The table lays its children out again, since icons were shown, added or hidden.
        RewardTable.repositionNow = true;
    }

    public void OnGetButton()
    {
		// Task types other than daily and main send nothing.
		if (mTaskData.Complete == 1){
			if (m_currentTaskType == TaskType.DailyTask)
			{
				DailyTaskRewardData.RequestDailyTaskRewardData(m_metadata.taskID);
			}
			else if(m_currentTaskType == TaskType.MainTask)
			{
				MainTaskRewardData.RequestMainTaskRewardData(m_metadata.taskID);
			}
		}
		else{
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal , Localization.Get("TaskNotComplete"));
		}

    }

    public void OnGoToButton()
    {
        Singleton<UIWindowManager>.Instance.openWindowByFunctionID(m_metadata.shortcutSystemID);
    }

    /// <summary>
    /// The list lasts as long as the row, so calling Init again reuses these icons instead of
    /// adding more children.
    /// </summary>
    private List<TaskRewardIcon> mInstanceList = new List<TaskRewardIcon>();
}
