/*
 * Stores the marquee reply, opens the marquee panel passing null, and raises MarqueeDataResponse.
 */
using UnityEngine;

public class MarqueeDataHandler : BaseDataHandler
{
  protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
  {
    MarqueeData mData = MarqueeData.parseMarqueeData(pJsonNode);
    Singleton<DataManager>.Instance.setData<MarqueeData>(mData);
    Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgMarqueePanel, null);
    RaiseEvent(MarqueeDataEvent.MarqueeDataResponse.ToString());
  }
}
