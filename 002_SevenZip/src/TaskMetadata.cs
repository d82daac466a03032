/// <summary>
/// Describes one task row loaded from the named JSON asset for TaskDataStore. Each field takes its
/// value from the JSON key named in its DataClassField attribute. Text fields come paired with
/// separate numeric IDs, and list values arrive as arrays.
/// </summary>
[System.Serializable]
[DataBaseClass(typeof(TaskDataStore))]
[DataClass("Assets/Database/JsonFiles/data003535.json")]
public class TaskMetadata : BaseMetadata
{

    [DataClassField("taskID", false)]
    public int taskID;

    [DataClassField("taskName", false)]
    public string taskName;

    [DataClassField("taskNameID", false)]
    public int taskNameID;

    [DataClassField("taskDescription", false)]
    public string taskDescription;

    [DataClassField("taskDescriptionID", false)]
    public int taskDescriptionID;

    [DataClassField("taskIcon", false)]
    public string taskIcon;

    [DataClassField("taskType", false)]
    public int taskType;

    [DataClassField("eventType", false)]
    public int eventType;

    /// <summary>
    /// Conditions stay as raw strings; this class does no parsing.
    /// </summary>
    [DataClassField("conditionList", false)]
    public string[] conditionList;

    [DataClassField("taskCount", false)]
    public int taskCount;

    /// <summary>
    /// These two flags are read straight from JSON booleans.
    /// </summary>
    [DataClassField("noOpenWhetherRecord", false)]
    public bool noOpenWhetherRecord;

    [DataClassField("noOpenWhetherShow", false)]
    public bool noOpenWhetherShow;

    [DataClassField("minPlayerLevel", false)]
    public int minPlayerLevel;

    [DataClassField("needMonthCard", false)]
    public int needMonthCard;

    [DataClassField("needVIPLevel", false)]
    public int needVIPLevel;

    /// <summary>
    /// The open and close hours are two separate ints, and no range is enforced here.
    /// </summary>
    [DataClassField("dailyTaskOpenHour", false)]
    public int dailyTaskOpenHour;

    [DataClassField("dailyTaskCloseHour", false)]
    public int dailyTaskCloseHour;

    /// <summary>
    /// Rewards are kept as strings in the order they appear in the row.
    /// </summary>
    [DataClassField("rewardList", false)]
    public string[] rewardList;

    /// <summary>
    /// A single earlier task id, while openingTaskIDList holds any number of ids.
    /// </summary>
    [DataClassField("preTaskID", false)]
    public int preTaskID;

    [DataClassField("openingTaskIDList", false)]
    public int[] openingTaskIDList;

    [DataClassField("claimMonthCardOnly", false)]
    public int claimMonthCardOnly;

    [DataClassField("claimNeedVIPLevel", false)]
    public int claimNeedVIPLevel;

    /// <summary>
    /// The tip text and tipID are stored side by side, like the other name and description pairs.
    /// </summary>
    [DataClassField("claimRequirementTip", false)]
    public string claimRequirementTip;

    [DataClassField("claimRequirementTipID", false)]
    public int claimRequirementTipID;

    [DataClassField("shortcutSystemID", false)]
    public int shortcutSystemID;

}
