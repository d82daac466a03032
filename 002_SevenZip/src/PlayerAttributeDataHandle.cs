/*
 * Merges the parsed attributes into the player detail data via UpdatePlayerDetailData; nothing is
 * stored in DataManager and no event is raised here.
 */
using UnityEngine;

public class PlayerAttributeDataHandle : BaseDataHandler
{
  protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
  {
    PlayerAttributeData mData = PlayerAttributeData.parsePlayerAttributeData(pJsonNode);
    PlayerDetailData.UpdatePlayerDetailData(mData);
  }
}
