/// <summary>
/// Values of the guide step table's "pointerType" column, kept as ints because UIGuideLayer
/// switches on the column. The first four each have a mask item, the one whose index is the
/// value.
/// </summary>
public static class GuidePointerType
{
    public const int Building = 0;  //指向建筑
    public const int Finger = 1;    //手指点击
    public const int Swipe = 2;     //滑动
    public const int AutoNext = 3;  //定时自动下一步
    public const int AutoPin = 4;   //对话后自动下一步
    public const int Mission = 5;   //进入任务战斗
}
