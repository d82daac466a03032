/*
 * Shows a hero icon whose mask is hidden when InitIcon gets bLock true; only in that state does a
 * click raise ClickIconEvent with mColor, if a handler is attached.
 */
using UnityEngine;

public class HandBookHeroIcon : MonoBehaviour 
{
	public UISprite MaskSprite;
	public GameObject TipsObj;
	public UITexture IconTexture;
	public int mColor;

	public EventWithOneArg<int> ClickIconEvent;

    private bool mLock;

	public void InitIcon(string IconName, bool bTips,bool bLock)
	{
        mLock = bLock;
        
        IconTexture.mainTexture = ResourceLoader.loadHeroIcon(IconName);
		MaskSprite.gameObject.SetActive(!bLock);
	}

	public void OnClickIcon()
	{
		
        if (mLock && ClickIconEvent != null)
        {
            ClickIconEvent(mColor);
        }
		
	}
}
