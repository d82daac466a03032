/*
 * Same display as the rune account item plus a lock sprite. The item is identified by a separate
 * long id, which ClickEvent reports; the rune id is used only for the metadata lookup.
 */
using UnityEngine;

public class RuneItem : MonoBehaviour {

    public UISprite LockSprite;
    public UITexture RuneStoneIcon;
    public UITexture RuneEffTexture;
    public UITexture RunePlateTexture;
    public UITexture ShineEffTexture;

    public EventWithOneArg<long> ClickEvent;

    private long mID;

    public void InitItem(long pID,int pRuneId,bool bLock = false)
    {
        mID = pID;

        RuneMetadata tData = RuneDataStore.getDataByRuneID(pRuneId);
        // An unknown rune id returns before the lock sprite is updated, so the lock keeps its
        // previous visibility.
        if(null == tData)
        {
            return;
        }

        RuneStoneIcon.mainTexture = ResourceLoader.loadRuneIcon(tData.runeType);

        RuneEffTexture.mainTexture = ResourceLoader.loadRuneEffIcon(tData.runelevel);

        RunePlateTexture.mainTexture = ResourceLoader.loadRunePlateIcon(tData.runelevel);
        RuneEffTexture.color = NounMapper.GetRuneColor((RuneType)tData.runeType);
        ShineEffTexture.color = NounMapper.GetRuneColor((RuneType)tData.runeType);

        LockSprite.gameObject.SetActive(bLock);
    }

    public void OnClickItem()
    {
        if (ClickEvent != null)
        {
            ClickEvent(mID);
        }
    }
}
