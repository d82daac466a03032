/*
 * Lets the player pick a new avatar from their heroes of Gold quality or better, and sends the
 * choice as an icon change request. OnOpen rebuilds the icon grid each time and wires every icon's
 * click to ChoosenAvatar. ChoosenAvatar stores the chosen hero id in mChooseId and highlights only
 * the matching icon. RequestIcon turns that id into the hero's first avatar icon path and requests
 * the change, or just closes if nothing was chosen. Closing plays the scale tween in reverse and
 * closes the window when it finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeIconPanel : UIWindow
{
    public GameObject IconPrefab;
    public TweenScale SelectIconTween;
    public UIPanel ScrollPane;
    public UIGrid mGridBase;
    private List<PlayerIcon> mInstanceList = new List<PlayerIcon>();
    private int mChooseId = -1;

    protected override void OnOpen(params object[] args)
    {
        foreach (var tmpIcon in mInstanceList)
        {
            Destroy(tmpIcon.gameObject);
        }
        mInstanceList.Clear();
        // args[0] must be an int holding the parent's depth. This panel sits one above it and the
        // scroll panel two above it, so the icons draw over both.
        int tDepth = (int)args[0];
        gameObject.GetComponent<UIPanel>().depth = tDepth + 1;
        ScrollPane.depth = tDepth + 2;
        List<HeroCardUnitData> rAllHeroList = HeroCardData.GetAllHeroList();
        List<HeroCardUnitData> rValidateHeroList = new List<HeroCardUnitData>();
        foreach (var tData in rAllHeroList)
        {
            int tQuility = tData.heroBaseData.quality;
            // Keeps heroes whose quality, compared as an int, is at or above Quality.Gold.
            if (tQuility >= (int)Quality.Gold)
            {
                rValidateHeroList.Add(tData);
            }
        }

        for (int i = 0; i < rValidateHeroList.Count; i++)
        {
            GameObject go = NGUITools.AddChild(mGridBase.gameObject, IconPrefab);
            PlayerIcon tPlayerIcon = go.GetComponent<PlayerIcon>();
            tPlayerIcon.Init(rValidateHeroList[i].heroBaseData.heroId);
            tPlayerIcon.OnIconEvent = ChoosenAvatar;
            mInstanceList.Add(tPlayerIcon);
        }
        mGridBase.repositionNow = true;
        // Clearing leftover callbacks stops a CloseWindow queued by an earlier close from firing
        // when the opening tween finishes.
        SelectIconTween.onFinished.Clear();
        SelectIconTween.PlayForward();
    }

    public void OnCloseButton()
    {
        SelectIconTween.onFinished.Clear();
        SelectIconTween.onFinished.Add(new EventDelegate(CloseWindow));
        SelectIconTween.PlayReverse();
    }

    public void RequestIcon()
    {
        if(mChooseId == -1 )
        {
            OnCloseButton();
            return;            
        }
        // Avatar index 0 picks the hero's first icon, the same one PlayerIcon.Init displays.
        string tPath = HeroDataStore.getIconOfAvatarIndex(HeroDataStore.getDataByHeroID(mChooseId), 0) ;
        PlayerChangeIconData.requestChangeIconData(tPath);
        OnCloseButton();
    }

    public void ChoosenAvatar(int avatarId)
    {
        mChooseId = avatarId;
        foreach (var tmpIcon in mInstanceList)
        {
            tmpIcon.OnSetChoosen(tmpIcon.mAvatarId == avatarId);
        }
    }
}
