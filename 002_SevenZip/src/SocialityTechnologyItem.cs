/*
 * Builds an item holding only the technology id read from a node's "techId" field.
 */
using SimpleJSON;

public class SocialityTechnologyItem
{
	public int id;
	
	public SocialityTechnologyItem()
	{
	}
	
	public static SocialityTechnologyItem parseJson(JSONNode pJsonNode)
	{
		SocialityTechnologyItem pData = new SocialityTechnologyItem();
		pData.id = pJsonNode["techId"];
		return pData;
	}
}
