/*
 * A card that slides between a shared start point and its own goal, flips between two faces, can
 * fade in a success mark that then hides the whole card, and reports clicks with its index.
 */
using UnityEngine;
using System.Collections;

public class WharfageCardItem : MonoBehaviour
{
    /// <summary>
    /// Static and shared by all cards; it sets the move time, each half of a flip and the success
    /// fade.
    /// </summary>
    public static float mAnimationTime = 0.3f;
    /// <summary>
    /// Every card starts from and returns to this one shared local position.
    /// </summary>
    public static Vector3 mFromLocationPostion = new Vector3(0, 0, 0);
    public TweenScale mFontScale;
    public TweenScale mBackScale;
    public TweenPosition mTweenPos;
    public TweenAlpha mSuccess;

    private int mIndex;
    private Vector3 mGoalPostion;
    public ItemIconNormal Icon;
    public UILabel countLabel;
    public UILabel NameLabel;

    public UISprite SuccessSprite;
    public BoxCollider mBoxCollider;

    [HideInInspector]
    public bool bSelected;
    /// <summary>
    /// Called with the card's index from SetItem.
    /// </summary>
    public EventWithOneArg<int> ClickEvent;
	
    public void SetItem(int tIndex,int tItemId,int tCount)
    {
        mIndex = tIndex;
        Icon.InitItemIcon(tItemId);
        NameLabel.text = Localization.Get(ItemDataStore.getItemData(tItemId).itemNameID.ToString());
        countLabel.text = tCount.ToString();
    }
    public void SetCanClick(bool bClick)
    {
        mBoxCollider.enabled = bClick;
    }
    public void SetGoalPostion(Vector3 tGoalPosition)
    {
        mGoalPostion = tGoalPosition;
    }
    public void Reset()
    {
        bSelected = false;
        transform.localPosition = mFromLocationPostion;
        // The back face at zero width is invisible and the front is full size, so a reset card
        // shows its front.
        mBackScale.transform.localScale = new Vector3(0, 1, 1);
        mFontScale.transform.localScale = Vector3.one;
    }

    public void PlayMove(bool bForward)
    {
        if (bForward)
        {
            mTweenPos.transform.localPosition = mFromLocationPostion;
            mTweenPos.from = mFromLocationPostion;
            mTweenPos.to = mGoalPostion;
            UITweener.Begin<TweenPosition>(gameObject, mAnimationTime);
        }
        else
        {
            mTweenPos.transform.localPosition = mGoalPostion;
            mTweenPos.from = mGoalPostion;
            mTweenPos.to = mFromLocationPostion;
            UITweener.Begin<TweenPosition>(gameObject, mAnimationTime);
        }
    }

    public void PlayTurnOver(bool bForward)
    {
        // Unity cannot start a coroutine on an inactive object, so inactive cards skip the flip.
        if (gameObject.activeSelf)
        {
            StartCoroutine("PlayCoroutine", bForward);
        }
    }

    public void PlaySuccess()
    {
        SuccessSprite.gameObject.SetActive(true);
        SuccessSprite.alpha = 0;
        mSuccess.from = 0;
        mSuccess.to = 1f;
        mSuccess.duration = mAnimationTime;
        mSuccess.delay = 0;
        mSuccess.ResetToBeginning();
        mSuccess.onFinished.Clear();
        // When the fade ends, both the sprite and the whole card are deactivated.
        mSuccess.onFinished.Add(new EventDelegate(SetSuccessSpriteInActive));
        mSuccess.PlayForward();
    }

    void SetSuccessSpriteInActive()
    {
        SuccessSprite.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    private IEnumerator PlayCoroutine(bool bForward)
    {     
        // Forward shrinks the back face to zero width over 0.3 s and then widens the front, so the
        // front shows after 0.6 s; reverse does the opposite.
        if (bForward)
        {
            BackTrunOver(!bForward);
            yield return new WaitForSeconds(mAnimationTime);
            FronTurnOver(bForward);
            yield return new WaitForSeconds(mAnimationTime);
        }
        else
        {       
            FronTurnOver(bForward);
            yield return new WaitForSeconds(mAnimationTime);
            BackTrunOver(!bForward);
            yield return new WaitForSeconds(mAnimationTime);
        } 
    }

    void FronTurnOver(bool bShow,EventDelegate FinishCallBack = null)
    {
        // The other face is forced to zero width so only one face is ever visible.
        mBackScale.transform.localScale = new Vector3(0, 1, 1);
        mFontScale.transform.localScale = bShow ? new Vector3(0, 1, 1) : Vector3.one;       
        mFontScale.from = bShow ? new Vector3(0, 1, 1) : Vector3.one;
        mFontScale.to = bShow ? Vector3.one : new Vector3(0, 1, 1);
        mFontScale.duration = mAnimationTime;
        mFontScale.onFinished.Clear();
        if (FinishCallBack != null )
        {
            mFontScale.onFinished.Add(FinishCallBack);
        }
        // ResetToBeginning makes the tween start again from the new from value rather than where
        // it last stopped.
        mFontScale.ResetToBeginning();
        mFontScale.PlayForward();
    }

    void BackTrunOver(bool bShow, EventDelegate FinishCallBack = null)
    {
        mFontScale.transform.localScale = new Vector3(0, 1, 1);
        mBackScale.transform.localScale = bShow ? new Vector3(0, 1, 1) : Vector3.one;
        mBackScale.from = bShow ? new Vector3(0, 1, 1) : Vector3.one;
        mBackScale.to = bShow ? Vector3.one : new Vector3(0, 1, 1);
        mBackScale.duration = mAnimationTime;
        mBackScale.onFinished.Clear();
        if (FinishCallBack != null)
        {
            mBackScale.onFinished.Add(FinishCallBack);
        }
        mBackScale.ResetToBeginning();
        mBackScale.PlayForward();
    }

    public void OnSelectItem()
    {
        // Selected cards ignore clicks; Reset clears bSelected, and nothing in this class sets it
        // to true.
        if (bSelected)
        {
            return;
        }
        if (ClickEvent != null)
        {
            ClickEvent(mIndex);
        }
    }
}
