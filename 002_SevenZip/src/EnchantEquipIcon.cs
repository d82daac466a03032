/*
 * Displays one equipment slot for enchanting. InitIcon records the slot position and whether it is
 * filled. A filled slot shows its frame, its texture and one star per sagecraft level, while an
 * empty slot hides the icon and disables its collider. Clicks raise ClickEvent with the slot
 * position for filled slots only.
 */
using UnityEngine;using System.Collections;using System.Collections.Generic;public class EnchantEquipIcon:MonoBehaviour{public GameObject IconObject;public UISprite FrameSprite;public UITexture IconTexture;public List<UISprite> EnchantStars;public EventWithOneArg<int> ClickEvent;private int mEquipPos;private bool mBEquiped;
/// <summary>
/// Stars are shown by index, so sagecraftLevel 2 lights the first two stars; a level above the star
/// count lights all of them.
/// </summary>
public void InitIcon(int EquipId,int EquipPos,int color,string ItemIcon,int sagecraftLevel,bool hasEquip){mEquipPos=EquipPos;mBEquiped=hasEquip;if(hasEquip){IconObject.SetActive(true);FrameSprite.spriteName=NounMapper.GetIconFrameSpriteName(color);IconTexture.mainTexture=ResourceLoader.loadItemIcon(ItemIcon);for(int i=0;i<EnchantStars.Count;i++){EnchantStars[i].gameObject.SetActive(i<sagecraftLevel);}((BoxCollider)gameObject.GetComponent<BoxCollider>()).enabled=true;}else{IconObject.SetActive(false);((BoxCollider)gameObject.GetComponent<BoxCollider>()).enabled=false;}}
public void OnButtonClick(){if(ClickEvent!=null&&mBEquiped){ClickEvent(mEquipPos);}}
/// <summary>
/// While the toggle is on, the collider is off, so the selected slot cannot be clicked again until
/// it is deselected.
/// </summary>
private void OnToggleValueChange(){if(gameObject.GetComponent<UIToggle>().value){((BoxCollider)gameObject.GetComponent<BoxCollider>()).enabled=false;}else{((BoxCollider)gameObject.GetComponent<BoxCollider>()).enabled=true;}}
}
