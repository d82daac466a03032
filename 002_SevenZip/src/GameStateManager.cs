/*
 * Tracks the current game state, loads the matching scene on each change, and answers which battle
 * states need PvP info, kill counts, recovery or base-data refresh. It also stores a world axis
 * (start point, front, right and two yaw angles) that setWorldFront sets and the projection
 * helpers read. Until setWorldFront runs, the axis defaults to the origin, front +X, right -Z and
 * angles 0 and 180.
 */
using UnityEngine;

public class GameStateManager : Singleton<GameStateManager>
{
    public bool isLogined = false;
    public bool needRelogin = false;
    public bool isFirstTime = true;
    public GameStateType previousState;
    public GameStateType currentState;

    private Vector3 worldStart = Vector3.zero;
    private Vector3 worldFront = Vector3.right;
    private Vector3 worldRight = Vector3.back;
    private float worldPositiveAngle;
    private float worldNegativeAngle = 180;

	/// <summary>
	/// The old state is saved before the switch. Login clears the login flag, Loading sets it and
	/// clears SDK HTTP callbacks, and every state not listed loads BattleMap.
	/// </summary>
	public void changeState(GameStateType pState)
    {
        previousState = currentState;
        currentState = pState;

        switch (pState)
        {
            case GameStateType.LoginState:
                isLogined = false;
                Singleton<SceneManager>.Instance.loadScene("loginScene", false);
                break;
            case GameStateType.LoadingState:
                isLogined = true;
                SDKInterface.Instance.clearHttpCallBacks();
                Singleton<SceneManager>.Instance.loadScene("loadScene", false);
                break;
            case GameStateType.WorldMapState:
                Singleton<SceneManager>.Instance.loadScene("WorldMap", true);
                break;
            default:
                Singleton<SceneManager>.Instance.loadScene("BattleMap", true);
                break;
        }
    }
    /// <summary>
    /// Same set as needShowKillCount except that FriendFightBattleMapState is left out.
    /// </summary>
    public bool needPVPInfo()
    {
        if(currentState == GameStateType.BurningCrusadeBattleMapState ||
            currentState == GameStateType.RelicDefendBattleMapState ||
            currentState == GameStateType.ArenaBattleMapState ||
            currentState == GameStateType.ScoreBattleMapState ||
            currentState == GameStateType.ShowBattleMapState)
        {
            return true;
        }

        return false;
    }

    public bool needShowKillCount()
    {
        if (currentState == GameStateType.BurningCrusadeBattleMapState ||
            currentState == GameStateType.RelicDefendBattleMapState ||
            currentState == GameStateType.ArenaBattleMapState ||
            currentState == GameStateType.FriendFightBattleMapState ||
            currentState == GameStateType.ScoreBattleMapState ||        //积分战也需要战斗结束后统计结果
            currentState == GameStateType.ShowBattleMapState)
        {
            return true;
        }

        return false;
    }

    public bool needFinalRecovery()
    {
        if(currentState == GameStateType.BurningCrusadeBattleMapState ||
            currentState == GameStateType.RelicDefendBattleMapState)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// False for world map, loading and the three test or show states; true for every other state,
    /// login included.
    /// </summary>
    public bool needRefreshBaseData()
    {
        if (Singleton<GameStateManager>.Instance.currentState == GameStateType.WorldMapState
            || Singleton<GameStateManager>.Instance.currentState == GameStateType.LoadingState
            || Singleton<GameStateManager>.Instance.currentState == GameStateType.TestBattleMapState
            || Singleton<GameStateManager>.Instance.currentState == GameStateType.ShowBattleMapState
            || Singleton<GameStateManager>.Instance.currentState == GameStateType.InfiniteShowBattleMapState)
        {
            return false;
        }

        return true;
    }

    public bool isInTest()
    {
        if (Singleton<GameStateManager>.Instance.currentState == GameStateType.TestBattleMapState
            || Singleton<GameStateManager>.Instance.currentState == GameStateType.ShowBattleMapState
            || Singleton<GameStateManager>.Instance.currentState == GameStateType.InfiniteShowBattleMapState) 
            return true;
        else
            return false;
    }

    /// <summary>
    /// Accounts held by the SDK log out through the SDK; otherwise logOut runs locally.
    /// </summary>
    public void onLogoutMsg(UIWindow pWindow)
    {
        if (SDKInterface.Instance.hasSDKAccount)
            SDKInterface.Instance.logout();
        else
            logOut();
    }

    /// <summary>
    /// Player, guide and payment data are cleared before the switch to the login scene.
    /// </summary>
    public void logOut()
    {
        isLogined = false;
        Singleton<UIWindowManager>.Instance.clearStack();
        DataManager.Instance.clearData();
        GuideManager.Instance.clearlGuide();
        Singleton<Payment>.Instance.CleanUp();
        DataManager.Instance.hasLoadedNetData = false;
        changeState(GameStateType.LoginState);
    }

    #region UI相关
    /// <summary>
    /// Right is front turned 90 degrees about up: front (1,0,0) gives (0,0,-1), matching the
    /// default. The negative angle is always the positive one plus 180.
    /// </summary>
    public void setWorldFront(Vector3 pStart, Vector3 pEnd)
    {
        worldStart = pStart;
        worldFront = (pEnd - pStart).normalized;
        worldRight = (Quaternion.AngleAxis(90, Vector3.up) * worldFront).normalized;
        worldPositiveAngle = UsefulMath.angleAroundAxis(Vector3.right, worldFront, Vector3.up);
        worldNegativeAngle = worldPositiveAngle + 180;
    }
    public Vector3 getWorldFront()
    {
        return worldFront;
    }
    public Vector3 getWorldRight()
    {
        return worldRight;
    }
    public Vector3 getWorldCenter()
    {
        // Centre is 12 units along front from the start point.
        return worldStart + worldFront * 12;
    }
    public Quaternion getWorldPositiveQuaternion()
    {
        return Quaternion.Euler(0, worldPositiveAngle, 0);
    }
    public Quaternion getWorldNegativeQuaternion()
    {
        return Quaternion.Euler(0, worldNegativeAngle, 0);
    }
    public float compareOnWorld(Vector3 pV1, Vector3 pV2)
    {
        // Both points are taken relative to worldStart before being compared along the front axis.
        var one = UsefulMath.compareOnVector(pV1 - worldStart, pV2 - worldStart, GameStateManager.Instance.getWorldFront());
        return one;
    }

    /// <summary>
    /// 顺Normal方向投影 - 单位
    /// </summary>
    /// <param name="pVector"></param>
    /// <returns></returns>
    public Vector3 getProjectOnWorld(Vector3 pVector)
    {
        // Returns an offset from worldStart along front with height zeroed, not a position;
        // getPositionOnWorld adds the start back.
        Vector3 front = Vector3.Project(pVector - worldStart, GameStateManager.Instance.getWorldFront());
        front.y = 0;
        return front;
    }
    public Vector3 getPositionOnWorld(Vector3 pVector)
    {
        return worldStart + getProjectOnWorld(pVector);
    }

    /// <summary>
    /// 顺Normal方向投影
    /// 个人主城由于地图是旋转状态，需要做投影处理
    /// </summary>
    /// <param name="pVector"></param>
    /// <returns></returns>
    public Vector3 getProjectOnWorldRight(Vector3 pVector)
    {
        Vector3 right = Vector3.Project(pVector - worldStart, GameStateManager.Instance.getWorldRight());
        right.y = 0;
        return right;
    }
    public Vector3 getPositionOnWorldRight(Vector3 pVector)
    {
        return worldStart + getProjectOnWorldRight(pVector);
    }

    /// <summary>
    /// 计算基于worldNormal的right方向长度
    /// 向右为正，向左为负
    /// </summary>
    /// <param name="pPoint"></param>
    /// <returns></returns>
    public float getJudgeLineOnWorld(Vector3 pPoint)
    {
		// Example: start at the origin, right (0,0,-1), point (3,0,-2): the projection is
		// (0,0,-2), the dot product is positive, and the result is 2; point (3,0,2) gives -2.
		Vector3 toPoint = pPoint - worldStart;
		Vector3 projection = Vector3.Project (toPoint, GameStateManager.Instance.getWorldRight());
        var isPositive = Vector3.Dot(projection, worldRight) > 0;
        return isPositive ? projection.magnitude : -projection.magnitude;
    }
    #endregion
}
