/*
 * Represents one selectable avatar entry: configAvatarCell fills the icon, name and ownership
 * state, choose reports the cell's index to any chooseEvent subscriber, and setChoosed toggles the
 * selection mark.
 */
using UnityEngine;

public class AvatarCell : MonoBehaviour {
	public int index;
	public UITexture heroIcon;
	public UILabel labelName;
	public UILabel labelState;
	public GameObject pricePart;
	public GameObject choosedSign;
    public bool owned = false;
    public bool isCurrent = false;
	
	private bool choosed;
	
	public event EventWithOneArg<int> chooseEvent;
	
	public void configAvatarCell(int pIndex,string pIconName,string pName,bool pOwned,bool pIsCurrent)
	{
		index=pIndex;
		heroIcon.mainTexture=ResourceLoader.loadHeroIcon(pIconName);
		labelName.text=pName;

        owned = pOwned;
        isCurrent = pIsCurrent;
		// The state label appears only for owned avatars. An owned avatar reads as worn when
		// pIsCurrent is set, and as owned otherwise.
		labelState.text = isCurrent? Localization.Get("Avatar_Wearing"):Localization.Get("Avatar_Owned");
		labelState.gameObject.SetActive(owned);
	}
	
	public void choose()
	{	
			if(chooseEvent!=null)
				chooseEvent(this.index);	
	}
	
	public void setChoosed(bool pChoosed)
	{
		choosed = pChoosed;
		choosedSign.SetActive(choosed);
	}
}
