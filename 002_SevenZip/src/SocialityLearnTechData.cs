using SimpleJSON;

/// <summary>
/// 习得科技: learns a technology prototype; the stored technology list gets its level one.
/// </summary>
public class SocialityLearnTechData : BaseData
{
    public static void LearnSkill(int pPrototype)
    {
        JSONClass requestData = new JSONClass();
        requestData["techPrototype"] = pPrototype;
        NetworkManager.Instance.sendData(15022, requestData);
    }

    public static SocialityLearnTechData parseResearchData(JSONNode pNode)
    {
        SocialityTechnologyData techData = DataManager.Instance.getData<SocialityTechnologyData>();
        if (techData != null)
        {
            techData.upgradeTech((int)pNode["techPrototype"]);
        }
        return new SocialityLearnTechData();
    }
}
