/// <summary>
/// Runs the base handling, then pushes the reply's rune list into the battle info; it raises no
/// event.
/// </summary>
public class RelicRuneLockDataHandle : BaseDataHandler {
	
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		base.handleCorrect (pCodeState, pJsonNode);
		RelicRuneLockData data = RelicRuneLockData.ParseData(pJsonNode);
		ViewRelicBattleInfoData.UpdateRuneList(data.runeDataList);
	}
}
