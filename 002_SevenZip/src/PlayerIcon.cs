/*
 * Shows one hero's first avatar icon as a selectable entry, toggles its highlight through
 * OnSetChoosen, and reports its hero id through OnIconEvent when pressed.
 */
using UnityEngine;

public class PlayerIcon : MonoBehaviour {
    public UITexture IconSprite;
    public UISprite ChoosenSprite;
    public EventWithOneArg<int> OnIconEvent;

    [HideInInspector]
    public int mAvatarId;
	
    public void Init(int Id)
    {
        mAvatarId = Id;
        IconSprite.mainTexture = ResourceLoader.loadHeroIcon(HeroDataStore.getIconOfAvatarIndex(HeroDataStore.getDataByHeroID(Id), 0));
    }

    public void OnSetChoosen(bool bChoosen)
    {
        ChoosenSprite.gameObject.SetActive(bChoosen);
    }

    public void OnIconButton()
    {
        if (OnIconEvent != null)
        {
            OnIconEvent(mAvatarId);
        }
    }
}
