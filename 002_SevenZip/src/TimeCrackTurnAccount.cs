/*
 * Shows the result of one wave. The UI data carries the pass flags and the wave rewards; OnOpen
 * sums gold and diamonds, picks the button group and queues the item cells. A final pass also
 * plays the win sound and spawns the win effect. On an ordinary pass with auto mode on, a
 * one-second countdown presses Go On by itself. Quit and Go On both destroy the window and then
 * raise exitEvent or goOnEvent, so listeners decide what happens next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeCrackTurnAccoutUIData
{
    //是否是挑战成功
    public bool bPass;
    //居然通过所有关卡了！！
    public bool bFinalPass;

    public List<ResourceData> WaveRewardList;

    public TimeCrackTurnAccoutUIData()
    {
        WaveRewardList = new List<ResourceData>();
    }
}

public class TimeCrackTurnAccount : UIWindow
{

    public UILabel CoinNumLabel;
    public UILabel DiamondNumLabel;
    public UILabel AfterSecond;

    public UIGrid mGrid;

    

    /// <summary>
    /// 通关和战败的按钮
    /// </summary>
    public GameObject passButtons;
    public GameObject loseButtons;

    /// <summary>
    /// 数据
    /// </summary>
    TimeCrackTurnAccoutUIData tUIData;


    [SerializeField]
    private GameObject itemPref;

    [SerializeField]
    private GameObject winEffPrefab;


    /// <summary>
    /// 显示获得的货币
    /// </summary>
    private int GainCoinNum;
    private int GainDiamondNum;

    private List<ResourceData> GainItemList;
    private List<GameObject> mInstanceList;

    /// <summary>
    /// Starts at 4 and is decremented once per countdown tick.
    /// </summary>
    private int mCountDown = 4;

    public event EventWithNoArgs exitEvent;

    public event EventWithNoArgs goOnEvent;

    protected override void OnOpen(params object[] args)
    {
        this.gameObject.SetActive(true);

        tUIData = (TimeCrackTurnAccoutUIData)args[0];
        mInstanceList = new List<GameObject>();
        GainItemList = new List<ResourceData>();

        GainCoinNum = 0;
        GainDiamondNum = 0;

        //分析获得的资源
        foreach (var data in tUIData.WaveRewardList)
        {
            // Gold and diamond Value1 amounts are summed into the labels; item entries are queued
            // for the animation, and other types are ignored.
            if (data.Type == ResourceType.Gold)
            {
                GainCoinNum += data.Value1;
            }
            else if (data.Type == ResourceType.Diamond)
            {
                GainDiamondNum += data.Value1;
            }
            else if (data.Type == ResourceType.Item)
            {
                GainItemList.Add(data);
            }
        }

        //显示
        CoinNumLabel.text = GainCoinNum.ToString();
        DiamondNumLabel.text = GainDiamondNum.ToString();
       

        // A final pass hides passButtons and shows loseButtons. Otherwise bPass decides which of
        // the two groups is visible.
        if(tUIData.bFinalPass)
        {
            passButtons.gameObject.SetActive(false);
            loseButtons.gameObject.SetActive(true);
        }
        else
        {
            passButtons.gameObject.SetActive(tUIData.bPass);
            loseButtons.gameObject.SetActive(!tUIData.bPass);
        }

        if(tUIData.bFinalPass)
        {
            Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Win);

            GameObject winInstance = Object.Instantiate(winEffPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            StartCoroutine("PlayItemAnimation");
        }
        else
        {
            StartCoroutine("PlayItemAnimation");
        }

        //生成次数的label先
        if(tUIData.bPass)
        {
            // The auto countdown runs only for a pass that is not the final one. Any countdown
            // already repeating is cancelled first so only one runs; without auto mode the label
            // is cleared.
            if(GameCore.singleTon().bTimeCrackAuto && !tUIData.bFinalPass)
            {
                if (IsInvoking("NextWaveCountDown"))
                {
                    CancelInvoke("NextWaveCountDown");
                }
                InvokeRepeating("NextWaveCountDown", 0.0f, 1.0f);
            }
            else
            {
                AfterSecond.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// The first tick comes at once: 4 becomes 3 and the label shows 3, then 2 and 1 one second
    /// apart. At the fourth tick it reaches 0, the repeat is cancelled and OnGoOnButton runs.
    /// </summary>
    public void NextWaveCountDown()
    {
        mCountDown--;
        if (mCountDown > 0)
        {
            AfterSecond.text = string.Format(Localization.Get("TimeCrackNextWave"), mCountDown);
        }
        else
        {
            CancelInvoke("NextWaveCountDown");
            OnGoOnButton();
        }
    }

    /// <summary>
    /// Adds one cell every 0.02 seconds, repositioning the grid after each.
    /// </summary>
    private IEnumerator PlayItemAnimation()
    {
        foreach (var tData in GainItemList)
        {
            GameObject tObject = NGUITools.AddChild(mGrid.gameObject, itemPref);
            TimeAccountItem tItem = tObject.GetComponent<TimeAccountItem>();
            tItem.configRewardCell(tData.Value1, tData.Value2);
            mGrid.Reposition();
            mInstanceList.Add(tObject);
            yield return new WaitForSeconds(0.02f);
        }
    }

    /// <summary>
    /// Unity destroys the object only after the current frame, so the event can still be raised
    /// afterwards.
    /// </summary>
    public void OnQuitButton()
    {
        Object.Destroy(gameObject);

        if (exitEvent != null)
        {
            exitEvent();
        }
    }

    public void OnGoOnButton()
    {
        Object.Destroy(gameObject);

        if (goOnEvent != null)
        {
            goOnEvent();
        }
    }
}
