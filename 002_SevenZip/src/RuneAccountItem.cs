/*
 * Displays a rune by its rune id and reports clicks with that id. InitItem looks up the rune
 * metadata and loads the stone icon by rune type and the effect and plate textures by rune level.
 * It then tints the effect and shine textures with the colour for the rune type.
 */
using UnityEngine;

public class RuneAccountItem : MonoBehaviour {

    public UITexture RuneStoneIcon;
    public UITexture RuneEffTexture;
    public UITexture RunePlateTexture;
    public UITexture ShineEffTexture;

    public EventWithOneArg<int> ClickEvent;

    private int mRuneId;


    public void InitItem(int pRuneId)
    {
        mRuneId = pRuneId;
        RuneMetadata tData = RuneDataStore.getDataByRuneID(pRuneId);
        // The id is stored before the lookup, so for an unknown id a click still reports it, while
        // the textures keep their previous content.
        if (null == tData)
        {
            return;
        }

        RuneStoneIcon.mainTexture = ResourceLoader.loadRuneIcon(tData.runeType);

        RuneEffTexture.mainTexture = ResourceLoader.loadRuneEffIcon(tData.runelevel);

        RunePlateTexture.mainTexture = ResourceLoader.loadRunePlateIcon(tData.runelevel);
        RuneEffTexture.color = NounMapper.GetRuneColor((RuneType)tData.runeType);
        ShineEffTexture.color = NounMapper.GetRuneColor((RuneType)tData.runeType);
    }

    public void OnClickItem()
    {
        if(ClickEvent != null)
        {
            ClickEvent(mRuneId);
        }
    }



}
