/*
 * Applies a guild creation reply: sets the player's diamonds and guild id from the reply. It then
 * swaps the guild list panel for the guild panel and raises a task change.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityCreateHandler : BaseDataHandler
{
	public SocialityCreateHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        // Diamonds are read as the absolute total after creation and applied below through
        // UpdatePlayerResource.
        long tDiamond = (long)pJsonNode["diamond"];

        JSONNode tAllianceDataNode = pJsonNode["allianceData"];
        // When the reply has no allianceData node, guildID is left unchanged.
        if (tAllianceDataNode != null)
        {
            PlayerDetailData.getCurrent().guildID = (long)tAllianceDataNode["allianceId"];
        }
        
        ResourceData.UpdatePlayerResource(PlayerAttributeType.Diamond, tDiamond);

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.SocialityListPanel);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityPanel);
        
        RaiseEvent(TaskEvent.TaskChange.ToString());
    }
}
