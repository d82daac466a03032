/*
 * Shows a skill's icon and, while pressed, a popup with its name and description. InitIcon loads
 * the skill record that the press handler reads, so it must run first. Releasing hides the popup.
 */
using UnityEngine;

public class HandBookSkillIcon : MonoBehaviour
{
    public UITexture Icon;
    public GameObject SkillDescriblObj;
    public UILabel SkillName;
    public UILabel SkillDescrible;

    private SkillPrototypeMetadata mPrototypeData;

	public void InitIcon(int skillId)
    {
        mPrototypeData = SkillPrototypeDataStore.getDataByID(skillId);
        Icon.mainTexture = ResourceLoader.loadSkillIcon(mPrototypeData.skillIcon);
    }

    public void OnPressEvent()
    {
        // The shared popup is reparented under this icon and placed at a fixed offset of (220,
        // 120) from it.
        SkillDescriblObj.transform.parent = transform;
        SkillDescriblObj.transform.localPosition = new Vector3(220, 120, 0);
        SkillDescriblObj.SetActive(true);
        SkillName.text = Localization.Get(mPrototypeData.skillNameID.ToString());
        SkillDescrible.text = Localization.Get(mPrototypeData.skillDescriptionID.ToString());
    }

    public void OnReleaseEvent()
    {
        SkillDescriblObj.SetActive(false);
    }

}
