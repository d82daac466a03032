using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world map scene: it joins the map's parts (the hub UI, the turning camera, the building
/// tapper, the building names and the water) and is what the guide and the settings window reach
/// through GuideManager.worldMap and UIWindowManager.worldMapInstance.
/// </summary>
public class WorldMap : MonoBehaviour
{
    public WorldUI worldUI;
    public WorldCameraController cameraController;
    public WorldBuildingClicker buildingClicker;

    /// <summary>
    /// Each building's index is the function id that tapping it opens (WorldUI.openFunctionID)
    /// and the id a guide step turns the map to.
    /// </summary>
    public List<WorldBuilding> buildings;
    public List<WorldBuildingName> buildingNames;

    public GameObject normalWater;
    public GameObject advancedWater;

    private bool isFocused = false;
    private bool isRotateEnabled = true;
    private bool isWindowOpened = false;

    private void Awake()
    {
        Singleton<UIWindowManager>.Instance.worldMapInstance = this;
        Singleton<GuideManager>.Instance.worldMap = this;
    }

    private void Start()
    {
        Singleton<SoundManager>.Instance.playBackgroundMusic(BackgroundMusicType.WorldMap);

        // The same rule as the settings window: effect quality 3 and above shows the advanced
        // water.
        if (PlayerPrefs.GetInt(PlayerPrefType.EffectQuality.ToString(), 1) >= 3)
        {
            showAdvancedWater();
        }
        else
        {
            showNormalWater();
        }

        buildingClicker.chooseEvent += openBuilding;
        cameraController.rotateEvent += refreshBuildingNames;
        // Subscribed before initWorldUI, which raises openWindowEvent when it restores windows.
        worldUI.openWindowEvent += onOpenWindow;
        worldUI.closeWindowEvent += onCloseWindow;
        refreshBuildingNames();

        worldUI.initWorldUI();

        // With windows on top, the guide is checked when the last one closes (GuideManager
        // listens to the window stack).
        if (!isWindowOpened)
        {
            Singleton<GuideManager>.Instance.CheckGuide(GuideTirggerType.HomeScreen);
        }
    }

    private void OnDestroy()
    {
        if (Singleton<UIWindowManager>.Instance.worldMapInstance == this)
        {
            Singleton<UIWindowManager>.Instance.worldMapInstance = null;
        }
        if (Singleton<GuideManager>.Instance.worldMap == this)
        {
            Singleton<GuideManager>.Instance.worldMap = null;
        }
    }

    private void openBuilding(int pIndex)
    {
        worldUI.openFunctionID(pIndex);
    }

    /// <summary>
    /// While a guide holds the focus, taps on the map no longer open buildings; the guide layer
    /// leads the player instead.
    /// </summary>
    public void setFocus(bool pFocus)
    {
        isFocused = pFocus;
        refreshInput();
    }

    public void setRotateEnabled(bool pEnabled)
    {
        isRotateEnabled = pEnabled;
        refreshInput();
    }

    /// <summary>
    /// A fixed camera stops at the ends of its last roll instead of turning freely.
    /// </summary>
    public void setFixed(bool pFixed)
    {
        cameraController.setFixed(pFixed);
    }

    /// <summary>
    /// Turns the map so the building with this index faces the camera: the camera rig's Y angle is
    /// set to the building's bearing around the rig, measured the way the rig turns (0 along +Z,
    /// 90 along +X). An unknown index leaves the map as it is.
    /// </summary>
    public void rollTo(int pBuildingIndex)
    {
        WorldBuilding tBuilding = buildings.Find(delegate(WorldBuilding b) { return b != null && b.index == pBuildingIndex; });
        if (tBuilding == null)
        {
            return;
        }
        Transform tPivot = cameraController.rotateTrans;
        Vector3 tOffset = tBuilding.transform.position - tPivot.position;
        if (tPivot.parent != null)
        {
            tOffset = tPivot.parent.InverseTransformDirection(tOffset);
        }
        float tAngle = Mathf.Atan2(tOffset.x, tOffset.z) * Mathf.Rad2Deg;
        if (tAngle < 0)
        {
            tAngle += 360f;
        }
        cameraController.rollTo(tAngle);
    }

    public void showAdvancedWater()
    {
        advancedWater.SetActive(true);
        normalWater.SetActive(false);
    }

    public void showNormalWater()
    {
        normalWater.SetActive(true);
        advancedWater.SetActive(false);
    }

    private void onOpenWindow()
    {
        isWindowOpened = true;
        refreshInput();
    }

    private void onCloseWindow()
    {
        isWindowOpened = false;
        refreshInput();
    }

    /// <summary>
    /// Buildings answer taps only with no window on top and no guide focus; the map turns by hand
    /// only with no window on top and rotation allowed.
    /// </summary>
    private void refreshInput()
    {
        buildingClicker.enabled = !isFocused && !isWindowOpened;
        cameraController.enableManualControl(isRotateEnabled && !isWindowOpened);
    }

    /// <summary>
    /// Nearer names draw over farther ones, and each name fades with its distance from the camera.
    /// </summary>
    private void refreshBuildingNames()
    {
        Camera tCamera = Camera.main;
        if (tCamera == null || buildingNames == null)
        {
            return;
        }
        Vector3 tCameraPos = tCamera.transform.position;
        List<WorldBuildingName> tNames = buildingNames.FindAll(delegate(WorldBuildingName n) { return n != null; });
        tNames.Sort(delegate(WorldBuildingName a, WorldBuildingName b)
        {
            return Vector3.Distance(b.transform.position, tCameraPos).CompareTo(Vector3.Distance(a.transform.position, tCameraPos));
        });
        for (int i = 0; i < tNames.Count; i++)
        {
            tNames[i].setDepth(i + 1, Vector3.Distance(tNames[i].transform.position, tCameraPos));
        }
    }
}
