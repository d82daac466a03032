/*
 * Four reply handlers for sign-in and code-reward data, each overriding handleCorrect to parse the
 * JSON reply, store the result in the DataManager singleton, then act on it. The CDKeyData handler
 * credits the earned resources and shows them in the reward dialog. The sign and retroactive
 * handlers credit resources and copy the returned sign state into OpenSignData before raising a
 * SignEvent. The retroactive path also sets the player's diamond total from the reply.
 */
using SimpleJSON;
using UnityEngine;

public class CDKeyDataHandle : BaseDataHandler
{
    public CDKeyDataHandle()
        : base()
    {
    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        CDKeyData tCDKeyData = CDKeyData.ParseCDKeyData(pJsonNode);
        Singleton<DataManager>.Instance.setData<CDKeyData>(tCDKeyData);
        // Resources are credited before the reward dialog opens; the dialog gets the same list, so
        // what it shows matches what was added.
        ResourceData.updateResourceData(tCDKeyData.earnResourceList);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward, new object[] { RewardDataType.ResourceData, tCDKeyData.earnResourceList });
    }
}

public class OpenSignDataHandle : BaseDataHandler
{
    public OpenSignDataHandle()
    : base()
    {
    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        OpenSignData tOpenSignData = OpenSignData.ParseOpenSignData(pJsonNode);
        Singleton<DataManager>.Instance.setData<OpenSignData>(tOpenSignData);

        // Raised only after the data is stored, so listeners reading DataManager see the new sign
        // state.
        RaiseEvent(SignEvent.OpenSignDataResponse.ToString());
    }
}

public class RetroactiveDataHandle : BaseDataHandler
{
    public RetroactiveDataHandle()
    : base()
    {
    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
		RetroactiveData tRetroactiveData = RetroactiveData.ParseSignData(pJsonNode);
        Singleton<DataManager>.Instance.setData<RetroactiveData>(tRetroactiveData);
        
        ResourceData.updateResourceData(tRetroactiveData.GetResourceList);
        // Runs after the list update, so the server's absolute diamond total is the value that
        // remains.
        ResourceData.UpdatePlayerResource(PlayerAttributeType.Diamond,tRetroactiveData.NowDiamond);
        // The three sign fields are copied into the shared OpenSignData so views reading it
        // reflect the new state after this reply.
        OpenSignData.UpdateOpenSignData(tRetroactiveData.OpenSignData.CanSign, tRetroactiveData.OpenSignData.SignedDays, tRetroactiveData.OpenSignData.RetroactiveDays);
        RaiseEvent(SignEvent.RetroactiveDataResponse.ToString());
    }
}

public class SignDataHandle : BaseDataHandler
{
    public SignDataHandle()
    : base()
    {
    }

    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        SignData tSignData = SignData.ParseSignData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SignData>(tSignData);

        ResourceData.updateResourceData(tSignData.GetResourceList);
        OpenSignData.UpdateOpenSignData(tSignData.OpenSignData.CanSign, tSignData.OpenSignData.SignedDays, tSignData.OpenSignData.RetroactiveDays);
        RaiseEvent(SignEvent.SignDataResponse.ToString());
    }
}
