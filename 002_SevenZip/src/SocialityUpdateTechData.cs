using SimpleJSON;

/// <summary>
/// 研究科技: raises a learned technology prototype one level in the stored technology list.
/// </summary>
public class SocialityUpdateTechData : BaseData
{
    public static void ResearchSkill(int pPrototype)
    {
        JSONClass requestData = new JSONClass();
        requestData["techPrototype"] = pPrototype;
        NetworkManager.Instance.sendData(15021, requestData);
    }

    public static SocialityUpdateTechData parseLearnData(JSONNode pNode)
    {
        SocialityTechnologyData techData = DataManager.Instance.getData<SocialityTechnologyData>();
        if (techData != null)
        {
            techData.upgradeTech((int)pNode["techPrototype"]);
        }
        return new SocialityUpdateTechData();
    }
}
