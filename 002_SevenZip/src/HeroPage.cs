/*
 * Shows one page of up to five hero cards in a grid and slides that page sideways. Awake creates
 * the five HeroView children once, and InitPage then fills them from a hero list or hides them. A
 * click on a hero opens the hero info window. TurnLeft and TurnRight read the page's current x
 * position to pick a target among -1136, 0 and 1136. Both report back through mDelegate via
 * OnFinishEvent, either after the tween or at once when the page only jumps.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroPage : MonoBehaviour
{
    List<HeroView> mPageList = new List<HeroView>();

    public TweenPosition mTweenPostion;
    public HeroPageMoveDelegate mDelegate;

    public UIGrid mGrid;
    GameObject mHeroItemPref;


    void Awake(){
        mHeroItemPref = Resources.Load("UIs/Heroes/HeroPanel/HeroItem") as GameObject;
        mTweenPostion = gameObject.GetComponent<TweenPosition>();

        // Five views are made here once and InitPage reuses them, so a page holds at most five
        // heroes. Child names run from 000 to 004; for example, i = 3 gives 003.
        for (int i = 0; i < 5; i++)
        {
            GameObject HerItemInstance = NGUITools.AddChild(mGrid.gameObject , mHeroItemPref);
            HerItemInstance.name = "00" + i.ToString();
            mPageList.Add(HerItemInstance.GetComponent<HeroView>());
        }
    }

    /// <summary>
    /// Views past list.Count get Init(-1), which hides their content. A list of three fills views 0
    /// to 2 and blanks 3 and 4, and any entries past the fifth are ignored. Only filled views get
    /// the click handler.
    /// </summary>
    public void InitPage ( List<HeroCardUnitData> list = null ) {
        if ( list == null ) {
            for( int i = 0 ; i < mPageList.Count ; i ++ ) {
                mPageList[i].Init(-1);
            }
            ShowUnits(false);
        }else{
            ShowUnits(true);
            for( int i = 0 ; i < mPageList.Count ; i ++ ) {
                if( i < list.Count){
                    mPageList[i].Init(list[i].heroBaseData.heroId);
                    mPageList[i].OnClickDelegate = OnHeroClick;
                }else{
                    mPageList[i].Init(-1);
                }
            }
            mGrid.Reposition();

        }
    }

    public void OnHeroClick(int HeroID)
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.HeroInfoPanel , HeroID , true);
    }

    public void ShowUnits( bool bShow ) {
        foreach( HeroView view in mPageList ) {
            view.gameObject.SetActive( bShow );
        }
    }

    /// <summary>
    /// A page left of -100 is off screen, so it jumps to 1136 without a tween and finishes at once.
    /// A centred page tweens to -1136, and any other page tweens back to the centre.
    /// </summary>
    public void TurnLeft() {
        mTweenPostion.duration = 0.5f;
        if (transform.localPosition.x < -100f)
        {
            transform.localPosition = new Vector3(1136f , 0f , 0f );
            mTweenPostion.SetStartToCurrentValue();
            OnFinishEvent();  
            return ;
        }
        if (transform.localPosition.x < 100f && transform.localPosition.x > -100f)
        {      
            mTweenPostion.SetStartToCurrentValue();
            mTweenPostion.to = new Vector3(-1136f , 0f , 0f );
            mTweenPostion.ResetToBeginning();
            mTweenPostion.AddOnFinished(OnFinishEvent);
            mTweenPostion.Play(true);
        }
        else
        {
            mTweenPostion.SetStartToCurrentValue();
            mTweenPostion.to = Vector3.zero;
            mTweenPostion.ResetToBeginning();
            mTweenPostion.AddOnFinished(OnFinishEvent);
            mTweenPostion.Play(true);
        }
    }

    /// <summary>
    /// This mirrors TurnLeft. A page left of -100 tweens to the centre, a centred page tweens to
    /// 1136, and a page right of 100 jumps to -1136 and finishes at once.
    /// </summary>
    public void TurnRight() {
        mTweenPostion.duration = 0.5f;
       

        if (transform.localPosition.x < -100f)
        {
            mTweenPostion.SetStartToCurrentValue();
            mTweenPostion.to = Vector3.zero;
            mTweenPostion.ResetToBeginning();
            mTweenPostion.AddOnFinished(OnFinishEvent);
            mTweenPostion.Play(true);
            return;
        }
        if (transform.localPosition.x < 100f && transform.localPosition.x > -100f)
        {
            mTweenPostion.SetStartToCurrentValue();
            mTweenPostion.to = new Vector3(1136f , 0f , 0f );
            mTweenPostion.ResetToBeginning();
            mTweenPostion.AddOnFinished(OnFinishEvent);
            mTweenPostion.Play(true);
            return;
        }
        if (transform.localPosition.x > 100f)
        {
            transform.localPosition = new Vector3(-1136f , 0f , 0f );
            OnFinishEvent();
            return ;
        }
    }

    public void OnFinishEvent()
    {
        if (mDelegate != null)
            mDelegate(this);
    }

}
