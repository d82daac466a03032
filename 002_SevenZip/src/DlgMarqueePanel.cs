/*
 * Scrolls queued marquee messages one at a time. Each message moves left from mStartX until it
 * passes mEndX and is then dropped from the queue. RefreshPanel appends the messages from
 * DataManager's MarqueeData when a MarqueeDataResponse event arrives. Update starts the next
 * message whenever none is showing. The queue, the current x position and the showing flag are
 * static, so a recreated panel can resume a message mid-scroll.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgMarqueePanel : UIWindow
{
    public UILabel mMarqueeMsg;
    public GameObject mRootObject;
    /// <summary>
    /// Units per second. For example, from mStartX 1000 to mEndX 100 takes 900 / 180 = 5 seconds.
    /// </summary>
    private float mMoveSpeed = 180f;

    public float mStartX;
    public float mEndX = 100f;
    
    private bool isShown = false;

    private static List<string> mMarqueeMsgList = new List<string>();
    private static bool isFirst = true;
    private static bool mIsShowOneMsg = false;

    /// <summary>
    /// Static so the scroll position survives a new panel instance. OnOpen restores the text
    /// position from it.
    /// </summary>
    static float mCurrentX = 0f;

    private void Awake()
    {
        AddEventHandler(MarqueeDataEvent.MarqueeDataResponse.ToString(), RefreshPanel);
    }

    private void Start()
    {
        float a = 240f ;
        // Pins the panel's height to 240 and keeps its x and z.
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, a, gameObject.transform.localPosition.z);
    }

    private void OnDestory()
    {
        isShown = false;
    }

    protected override void OnOpen(params object[] args)
    {
        // Depth 230 is below the other notice panels set here (250 to 270), so those draw over the
        // marquee.
        myPanel.depth = 230;
        mRootObject.SetActive(mIsShowOneMsg);

        // Restores the head message only on this instance's first open, and only when a message
        // was mid-scroll.
        if (!isShown && mIsShowOneMsg && mMarqueeMsgList.Count > 0)
        {
            mMarqueeMsg.text = mMarqueeMsgList[0];
            mMarqueeMsg.transform.localPosition = new Vector3(mCurrentX, mMarqueeMsg.transform.localPosition.y, mMarqueeMsg.transform.localPosition.z);
        }

        isShown = true;
    }

    private void Update()
    {
        if (mIsShowOneMsg)
        {
            if (mCurrentX > mEndX)
            {
                mCurrentX -= RealTime.deltaTime * mMoveSpeed;
                mMarqueeMsg.transform.localPosition = new Vector3(mCurrentX, mMarqueeMsg.transform.localPosition.y, mMarqueeMsg.transform.localPosition.z);
            }
            else
            {
                // Once the text reaches mEndX it is hidden and removed. The block below can start
                // the next message in the same frame.
                mIsShowOneMsg = false;
                mRootObject.SetActive(false);
                mMarqueeMsgList.RemoveAt(0);
            }
        }

        if (!mIsShowOneMsg && mMarqueeMsgList.Count > 0)
        {
            mIsShowOneMsg = true;
            mRootObject.SetActive(true);
            mMarqueeMsg.text = mMarqueeMsgList[0];
            // Each new message starts again from mStartX.
            mCurrentX = mStartX;
            mMarqueeMsg.transform.localPosition = new Vector3(mCurrentX, mMarqueeMsg.transform.localPosition.y, mMarqueeMsg.transform.localPosition.z);
        }
    }

    private void RefreshPanel(params object[] args)
    {
        MarqueeData data = Singleton<DataManager>.Instance.getData<MarqueeData>();

        if ( data != null)
        {
            foreach (MarqueeInfo mMarquee in data.marqueeDataList)
            {
                // Appends without clearing, so new messages queue behind pending ones. Null data
                // adds nothing.
                mMarqueeMsgList.Add(mMarquee.msg);
            }
        }
    }
}
