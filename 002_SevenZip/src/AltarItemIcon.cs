/*
 * Fills a Unity reward slot with an item or hero icon, its name and count. It also sets where the
 * slot's position tween ends, based on the slot index. Awake creates the icon object before
 * InitIcon fills it, so InitIcon depends on Awake having run first.
 */
using System;
using UnityEngine;

public class AltarItemIcon : MonoBehaviour
{
    public UILabel ResoulveTag;

    public UILabel NameLabel;

    public UILabel CountLabel;

	private ItemIconNormal mItemIcon;

	public TweenAlpha mTweenAlpha;

	public TweenPosition mTweenPosition;

	private ResourceType mResourceType;

	private void Awake()
    {
		// Creates the icon once under this transform, passing 0.8f; InitIcon reuses this same icon
		// on every call.
		mItemIcon  = ResourceLoader.AddNormalItem(base.transform, 0.8f);
	}

    public void InitIcon(ResourceData data, int index, int bTransform)
    {
		mTweenPosition.to         = ToPostionByIndex(index);
		// The tag is shown only when the flag equals exactly 1; any other value hides it.
		ResoulveTag.gameObject.SetActive(bTransform == 1);
		mResourceType = data.Type;
        if (data.Type == ResourceType.Item)
        {
			ItemMetadata itemData = ItemDataStore.getItemData(data.Value1);
			mItemIcon.InitItemIcon(data.Value1, true);
			// The count is shown only above one: a value of 3 shows "x3", while 1 hides the label
			// even though its text is still set.
			CountLabel.gameObject.SetActive(data.Value2 > 1);
			CountLabel.text = "x" + data.Value2.ToString();
			NameLabel.text  = Localization.Get(itemData.itemNameID.ToString());
		}
        else if (data.Type == ResourceType.Hero)
        {
			HeroMetadata heroData = HeroDataStore.getDataByHeroID(data.Value1);
			mItemIcon.InitHeroIcon(data.Value1, 1, 0, true);
			NameLabel.text = HeroDataStore.getNameOfAvatarIndex(heroData, 0);
			CountLabel.gameObject.SetActive(false);
		}
	}

    public Vector3 ToPostionByIndex(int index)
    {
        // An index outside 0 to 9 matches no case and returns the origin.
        Vector3 pos = Vector3.zero;
        switch (index)
        {
            case 0:
                {
                    // For altar ids 1 and 3, slot 0 stays at the origin instead of the left end of
                    // the row.
                    if (UseAltarData.CurrentUseAltarId == 1 || UseAltarData.CurrentUseAltarId == 3)
                    {
                        break;
                    }
                    pos = new Vector3(-490f, -270f, 0f);
                    break;
                }
            case 1:
                {
                    pos = new Vector3(-381f, -270f, 0f);
                    break;
                }
            case 2:
                {
                    pos = new Vector3(-272f, -270f, 0f);
                    break;
                }
            case 3:
                {
                    pos = new Vector3(-163f, -270f, 0f);
                    break;
                }
            case 4:
                {
                    pos = new Vector3(-54f, -270f, 0f);
                    break;
                }
            case 5:
                {
                    pos = new Vector3(54f, -270f, 0f);
                    break;
                }
            case 6:
                {
                    pos = new Vector3(163f, -270f, 0f);
                    break;
                }
            case 7:
                {
                    pos = new Vector3(272f, -270f, 0f);
                    break;
                }
            case 8:
                {
                    pos = new Vector3(381f, -270f, 0f);
                    break;
                }
            case 9:
                {
                    pos = new Vector3(490f, -270f, 0f);
                    break;
                }
        }
        return pos;
    }
}
