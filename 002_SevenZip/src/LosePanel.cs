/*
 * Defeat screen. initLosePanel plays the lose sound and effect and puts two different random fail
 * textures on the left and right. It also sets the reminder dots and shows the retry group or the
 * exit group, depending on the game state. The button handlers raise exitEvent or againEvent for
 * the owner to handle. Some first set navigation marks before raising exitEvent, and one opens the
 * statistics window.
 */
using UnityEngine;
using System;

public class LosePanel : MonoBehaviour
{
    public GameObject LoseEffPrefab;
    public GameObject LeftTextureRoot;
    public GameObject RightTextureRoot;

    public UISprite TitleSprite;

    #region MainTree and HeroInfoGain Mark

    [SerializeField]
    private UISprite MainTreePoint;

    [SerializeField]
    private UISprite HeroListPoint;


    [SerializeField]
    private GameObject ExitGroup;
    [SerializeField]
    private GameObject AgainGrop;



    #endregion

    void Awake()
    {
        // Texture indices 0 to 4; initLosePanel draws from this pool.
        for (int i = 0; i < 5; i++)
        {
            randomList.Add(i);
        }
    }

    public event EventWithNoArgs exitEvent;

    public event EventWithNoArgs againEvent;

    public void initLosePanel()
    {
        Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.Lose);

        GameObject tLoseEffObj = GameObject.Instantiate(LoseEffPrefab, Vector3.zero, Quaternion.identity) as GameObject;

        // Removing the left pick before drawing again makes the right texture differ. Example:
        // from pool 0 to 4, a left pick of 2 leaves the right pick among 0, 1, 3 and 4.
        int tLeftRandom = randomList[UnityEngine.Random.Range(0, randomList.Count)];
        randomList.Remove(tLeftRandom);
        int tRightRandom = randomList[UnityEngine.Random.Range(0, randomList.Count)];

        NGUITools.AddChild(LeftTextureRoot, ResourceLoader.loadFailTextureObj(tLeftRandom));
        NGUITools.AddChild(RightTextureRoot, ResourceLoader.loadFailTextureObj(tRightRandom));


        // The main tree dot lights if main tasks, daily tasks or activities report a pending
        // point.
        bool bShowMainTreePoint = MainTaskData.mShowPoint || DailyTaskData.mShowPoint || ActivitiesInfoData.bAllShowRedPoint();
        MainTreePoint.gameObject.SetActive(bShowMainTreePoint);

        bool bShowHeroListPoint = HeroCardData.ShowAdvanceTips();
        HeroListPoint.gameObject.SetActive(bShowHeroListPoint);

        GameStateType mCurrentState = Singleton<GameStateManager>.Instance.currentState;

        // Main-line battles show the retry group; every other state shows the exit group.
        if (mCurrentState == GameStateType.MainLineBattleMapState)
        {
            ExitGroup.gameObject.SetActive(false);
            AgainGrop.gameObject.SetActive(true);
        }
        else
        {
            ExitGroup.gameObject.SetActive(true);
            AgainGrop.gameObject.SetActive(false);
        }



        TitleSprite.MakePixelPerfect();


    }

    public void exit()
    {
        if (exitEvent != null)
        {
            exitEvent();
        }
    }

    public void again()
    {
        if (againEvent != null)
        {
            againEvent();
        }
    }

    public void viewHero()
    {
        // Sets the hero panel mark and clears the hero gain mark, then leaves through the same
        // event as exit().
        HeroMainPanelMark.GetInstance().BMark = true;
        HeroInfoGainMark.GetInstance().BMark = false;
        if (exitEvent != null)
        {
            exitEvent();
        }
    }

    public void ViewMainTree()
    {
        MainTreeMark.GetInstance().BMark = true;
        if (exitEvent != null)
        {
            exitEvent();
        }
    }

    public void showDamage()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.StatisticsPanel);
    }

    private System.Collections.Generic.List<int> randomList = new System.Collections.Generic.List<int>();
}
