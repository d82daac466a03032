/*
 * List cell for one technology prototype. Init loads the icon from the prototype's techIcon,
 * clears the level text and hides the red dot. Clicks raise OnClickEvent with the prototype's
 * techPrototype value, and SetLevel and ShowRedPoint fill in state after Init.
 */
using UnityEngine;

public class SocialityTechnologySkillItem : MonoBehaviour
{
    public UITexture mIcon;
    public UILabel Level;
    public UISprite RedPoint;
    private SocialityTechPrototypeMetadata mItem;

    public EventWithOneArg<int> OnClickEvent;

    public void Init(SocialityTechPrototypeMetadata item)
    {
        mItem = item;
        mIcon.mainTexture = ResourceLoader.loadTechnologyIcon(mItem.techIcon.ToString());
        Level.text = string.Empty;
        RedPoint.gameObject.SetActive(false);
    }

    public void OnClickItem()
    {
        if(OnClickEvent != null)
        {
            OnClickEvent(mItem.techPrototype);
        }
    }

    public void ShowRedPoint(bool bShow)
    {
        RedPoint.gameObject.SetActive(bShow);
    }

    public void SetLevel(string lv)
    {
        // The caller passes the level as text; "3" becomes "Lv.3".
        Level.text = "Lv." + lv;
    }
}
