using UnityEngine;

/// <summary>
/// Shows a popup for a technology at its top level, with the prototype's name and the level's
/// effect text, opened by a scale tween and hidden after the reverse tween on close.
/// </summary>
public class SocialityTechMax : MonoBehaviour
{
    public TweenScale mTweenScale;

    public UILabel Name;
    public UILabel Effect;

    public void OnShow(int techId)
    {
        SocialityTechnologyMetadata tech = SocialityTechnologyDataStore.getDataById(techId);
        SocialityTechPrototypeMetadata data = SocialityTechPrototypeDataStore.getDataById(tech.techPrototype);
        Name.text = Localization.Get(data.techlNameID.ToString());

        Effect.text = Localization.Get(tech.techDescriptionId.ToString());
        gameObject.SetActive(true);

        // Clearing drops an OnHide added by an earlier close so the popup does not hide when this
        // tween ends.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    public void OnCloseBtn()
    {
        mTweenScale.onFinished.Add(new EventDelegate(OnHide));
        mTweenScale.PlayReverse();
    }

    public void OnHide()
    {
        gameObject.SetActive(false);
    }
}
