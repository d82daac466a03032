/*
 * Shows one guided tutorial as an overlay and advances it step by step. OnOpen takes a
 * GuideMetadata, and UpdateGuide loads the step at the index kept in GuideManager, places the
 * highlight mask and text bubble, sets up the world map and may hand over to a conversation
 * window, resuming in backToGuideStep when it closes. Steps advance through OnTouch, a swipe, the
 * AutoNext timer checked in Update, or a one-frame coroutine for AutoPin, all ending in NextStep.
 * NextStep reports key and final steps and either shows the next step in place or closes the
 * window, leaving the stored index on the next step. Raycast finds the deepest visible button or
 * toggle under a screen point so touches on the overlay reach the UI beneath.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIGuideLayer : UIGuide
{
    public const int TouchSize = 90;

    /// <summary>
    /// Seconds an AutoNext step stays up before Update calls OnTouch: shown at Time.time 10.0, it
    /// advances on the first frame after 13.0.
    /// </summary>
    public const int AutoNextTime = 3;

    public Transform mask;

    public Transform[] maskItems;

    public Transform notice;

    public UISprite touchSprite;

    public GameObject leftNotice;
    public GameObject rightNotice;
    public UILabel dialogLeftTextLabel;
    public UILabel dialogRightTextLabel;

    /// <summary>
    /// Time.time at which the current AutoNext step was shown or resumed.
    /// </summary>
    public float timer;

    float touchSize = 1.0f;

    //guide
    GuideMetadata metadata = null;
    GuideStepMetadata stepMetadata = null;
    /// <summary>
    /// Caches GameObject.Find results by uiData name; a missing or destroyed entry compares equal
    /// to null and is looked up again.
    /// </summary>
    Dictionary<string, GameObject> objectDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// Stored in GuideManager rather than here, so the position survives this window closing and
    /// reopening.
    /// </summary>
    int stepIndex
    {
        get
        {
            return Singleton<GuideManager>.Instance.currentStepIndex;

        }
        set
        {
            Singleton<GuideManager>.Instance.currentStepIndex = value;
        }
    }

    void Update()
    {
        if (stepMetadata != null && stepMetadata.pointerType == GuidePointerType.AutoNext)
        {
            if (Time.time - timer > AutoNextTime)
            {
                OnTouch();
            }
        }
    }

    void UpdateGuide()
    {
        // guideSteps holds step ids; the stored index picks which one to load.
        stepMetadata = GuideStepDataStore.getGuideMetadata(metadata.guideSteps[stepIndex]);

        notice.gameObject.SetActive(!string.IsNullOrEmpty(stepMetadata.guideStepText));

        // A value of 1 puts the dialogue in the left bubble, anything else in the right.
        if (stepMetadata.guideStepReversal == 1)
        {
            dialogLeftTextLabel.text = Localization.Get(stepMetadata.guideStepTextID.ToString());
            leftNotice.SetActive(true);
            rightNotice.SetActive(false);
        }
        else
        {
            dialogRightTextLabel.text = Localization.Get(stepMetadata.guideStepTextID.ToString());
            leftNotice.SetActive(false);
            rightNotice.SetActive(true);
        }
        // Expects at least four mask items and shows only the one whose index equals the pointer
        // type's integer value; a type outside 0 to 3 shows none.
        for (int i = 0; i < 4; i++)
        {
            maskItems[i].gameObject.SetActive(i == (int)stepMetadata.pointerType);
        }

        // Entries 0 and 1 place the mask, 2 and 3 the notice; a shorter array leaves earlier
        // positions, so {120, -40} moves only the mask.
        int[] vector = GuideStepDataStore.guideStepPosition(stepMetadata);

        if (vector.Length >= 2)
        {
            mask.localPosition = new Vector3(vector[0], vector[1], 0);
        }

        if (stepMetadata.pointerType == GuidePointerType.Mission)
        {
            notice.gameObject.SetActive(false);
        }

        if (vector.Length >= 4)
        {
            notice.localPosition = new Vector3(vector[2], vector[3], 0);
        }

        if (stepMetadata.pointerType == GuidePointerType.AutoNext)
        {
            timer = Time.time;
        }

        if (Singleton<GuideManager>.Instance.worldMap != null)
        {
            if (stepMetadata.condition == 1)
            {
                Singleton<GuideManager>.Instance.worldMap.worldUI.hideHomeButtons();
            }

            // While the guide runs the map is focused and cannot rotate; in this method only Swipe
            // steps turn rotation back on.
            Singleton<GuideManager>.Instance.worldMap.setFocus(true);
            Singleton<GuideManager>.Instance.worldMap.setRotateEnabled(false);

            switch (stepMetadata.pointerType)
            {
                case GuidePointerType.Building:
                    Singleton<GuideManager>.Instance.worldMap.rollTo(stepMetadata.pointerTargetID);
                    break;
                case GuidePointerType.Finger:
                    Singleton<GuideManager>.Instance.worldMap.rollTo(stepMetadata.pointerTargetID);
                    break;
                case GuidePointerType.Swipe:
                    // Removed first so the handler is attached only once however many Swipe
                    // steps follow each other.
                    FingerGestures.OnSwipe -= FingerGestures_OnSwipe;
                    FingerGestures.OnSwipe += FingerGestures_OnSwipe;
                    Singleton<GuideManager>.Instance.worldMap.setRotateEnabled(true);
                    break;
                case GuidePointerType.AutoNext:
                    Singleton<GuideManager>.Instance.worldMap.setRotateEnabled(false);
                    break;
            }
        }

        gameObject.SetActive(true);

        // A step with dialogue hides this layer, plays the conversation first and continues in
        // backToGuideStep when that window closes; swiping and rotation are off meanwhile.
        if (stepMetadata.guideStepDialogue.Length > 0)
        {
            gameObject.SetActive(false);
            UIWindow dlg = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.Conversation, new object[] { stepMetadata.guideStepDialogue });
            dlg.closeEvent += backToGuideStep;

            if (Singleton<GuideManager>.Instance.worldMap != null)
            {
                FingerGestures.OnSwipe -= FingerGestures_OnSwipe;
                Singleton<GuideManager>.Instance.worldMap.setRotateEnabled(false);
            }
        }

    }

    /// <summary>
    /// Re-arms the step after its conversation: Swipe listens again, AutoNext restarts its timer,
    /// AutoPin advances after the frame, Mission advances and changes game state, while Building
    /// and Finger steps wait for a touch.
    /// </summary>
    void backToGuideStep(UIWindow window)
    {
        gameObject.SetActive(true);
        if (stepMetadata.pointerType == GuidePointerType.Swipe)
        {
            FingerGestures.OnSwipe += FingerGestures_OnSwipe;
            if (Singleton<GuideManager>.Instance.worldMap != null)
            {
                Singleton<GuideManager>.Instance.worldMap.setRotateEnabled(true);
            }
        }
        else if (stepMetadata.pointerType == GuidePointerType.AutoNext)
        {
            timer = Time.time;
        }
        else if (stepMetadata.pointerType == GuidePointerType.AutoPin)
        {
            // Started by name, so the string must match the coroutine method.
            StartCoroutine("AutoNextStep");
        }
        else if (stepMetadata.pointerType == GuidePointerType.Mission)
        {
            NextStep();
            Singleton<GameStateManager>.Instance.changeState(GameStateType.InfiniteShowBattleMapState);
        }
    }

    protected IEnumerator AutoNextStep()
    {
        yield return new WaitForEndOfFrame();
        NextStep();
    }

    protected override void OnOpen(params object[] args)
    {
        // Depth 205 draws the layer over panels with lower depth.
        myPanel.depth = 205;
        // Anything other than a GuideMetadata first argument closes the window without showing a
        // step.
        if (args.Length > 0 && args[0] is GuideMetadata)
        {
            metadata = args[0] as GuideMetadata;
            UpdateGuide();
        }
        else
        {
            CloseWindow();
        }
    }

    /// <summary>
    /// Undoes what UpdateGuide set on the world map and drops the swipe listener.
    /// </summary>
    protected override void OnClose()
    {
        FingerGestures.OnSwipe -= FingerGestures_OnSwipe;
        if (Singleton<GuideManager>.Instance.worldMap != null)
        {
            Singleton<GuideManager>.Instance.worldMap.setFocus(false);
            Singleton<GuideManager>.Instance.worldMap.setFixed(false);
            Singleton<GuideManager>.Instance.worldMap.setRotateEnabled(true);
        }
    }

    void FingerGestures_OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        if (stepMetadata != null && stepMetadata.pointerType == GuidePointerType.Swipe)
        {
            StartCoroutine("WaitTimeNextStep");
        }
    }

    /// <summary>
    /// Half a second pause after a swipe before the step advances.
    /// </summary>
    protected IEnumerator WaitTimeNextStep()
    {
        yield return new WaitForSeconds(0.5f);
        NextStep();
    }

    /// <summary>
    /// Only AutoNext, Building and Finger steps react to a touch; Swipe, AutoPin and Mission steps
    /// advance elsewhere.
    /// </summary>
    public void OnTouch()
    {
        if (stepMetadata == null)
        {
            return;
        }

        if (stepMetadata.pointerType == GuidePointerType.AutoNext)
        {
            NextStep();
            // A release this frame is forwarded as OnClick to the deepest button or toggle under
            // the pointer, skipping the touch sprite; when Update triggers this, nothing is
            // forwarded unless the mouse was also released that frame.
            if (Input.GetMouseButtonUp(0))
            {
                GameObject go = Raycast(Input.mousePosition, touchSprite.gameObject);
                if (go != null)
                {
                    UIButton.current = null;
                    UIToggle.current = null;
                    go.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else if (stepMetadata.pointerType == GuidePointerType.Building)
        {
            NextStep();
        }
        else if (stepMetadata.pointerType == GuidePointerType.Finger)
        {
            if (stepMetadata.buildID == -1)
            {
                // No named target: the step advances only if a button or toggle lies under the
                // touch, and that control then gets OnClick.
                if (string.IsNullOrEmpty(stepMetadata.uiData))
                {
                    GameObject go = Raycast(Input.mousePosition, touchSprite.gameObject);
                    if (go != null)
                    {
                        // The step index moves on before the forwarded click runs, so its handler
                        // sees the next step.
                        NextStep();
                        UIButton.current = null;
                        UIToggle.current = null;
                        go.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    GameObject go = null;

                    // Named target: the object gets the step's method, with uiParameter as a
                    // string unless it is -1, then the step advances; if no object has that name
                    // the step stays.
                    if (objectDic.ContainsKey(stepMetadata.uiData))
                    {
                        go = objectDic[stepMetadata.uiData];
                    }

                    if (go == null)
                    {
                        go = GameObject.Find(stepMetadata.uiData);
                        objectDic[stepMetadata.uiData] = go;
                    }

                    if (go != null)
                    {
                        if (stepMetadata.uiParameter != -1)
                        {
                            go.SendMessage(stepMetadata.method, stepMetadata.uiParameter.ToString(), SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            go.SendMessage(stepMetadata.method, SendMessageOptions.DontRequireReceiver);
                        }
                        NextStep();
                    }
                }
            }
            else
            {
                // With a building id the building panel opens through the world UI; without a
                // world UI the step does not advance.
                if (Singleton<UIWindowManager>.Instance.worldUIInstance != null)
                {
                    Singleton<UIWindowManager>.Instance.worldUIInstance.openBuildingPanel(stepMetadata.buildID.ToString());
                    NextStep();
                }
            }
        }
    }

    void NextStep()
    {
        if (metadata == null)
        {
            return;
        }

        // Reloads the step at the stored index so the checks below use the step being finished.
        stepMetadata = GuideStepDataStore.getGuideMetadata(metadata.guideSteps[stepIndex]);

        if (stepMetadata.guideStepID == metadata.keyStep)
        {
            Singleton<GuideManager>.Instance.FinishKeyGuide(metadata.guideID);
        }

        // Last step: the guide is finished and the index reset to 0. With three steps, index 2
        // finishes the guide, index 0 moves to 1.
        if (stepIndex == metadata.guideSteps.Length - 1)
        {
            Singleton<GuideManager>.Instance.FinishGuide(metadata.guideID);
            stepIndex = 0;
            CloseWindow();
        }
        else
        {
            stepIndex++;

            stepMetadata = GuideStepDataStore.getGuideMetadata(metadata.guideSteps[stepIndex]);

            // Only AutoNext-triggered steps continue in this window; other types close it while the
            // stored index already points at the next step.
            if (stepMetadata.guideType == (int)GuideTirggerType.AutoNext)
            {
                UpdateGuide();
            }
            else
            {
                CloseWindow();
            }
        }
    }

    /// <summary>
    /// One raycast hit with its NGUI depth, compared while picking the best target.
    /// </summary>
    private struct DepthEntry
    {
        public int depth;
        public RaycastHit hit;
        public Vector3 point;
        public GameObject go;
    }

    /// <summary>
    /// Check to see if the specified panel is visible given the clip regions of other panels.
    /// </summary>
    private static bool IsVisible(ref DepthEntry de)
    {
        // The hit point must lie inside the clip region of every panel from the object's own up
        // through its parents.
        for (UIPanel p = NGUITools.FindInParents<UIPanel>(de.go.transform); p != null; p = p.parentPanel)
        {
            if (!p.IsVisible(de.point)) return false;
        }
        return true;
    }

    /// <summary>
    /// Raycast into the screen and return the clickable widget with the highest depth.
    /// </summary>
    public static GameObject Raycast(Vector3 inPos, params GameObject[] ignoreObjects)
    {
        // Each enabled, active UI camera is tried, skipping points outside its viewport; only
        // active, visible, not ignored objects with a UIButton or UIToggle count, and the deepest
        // wins, the first found on a tie. Returns null when nothing qualifies.
        BetterList<UICamera> cameraList = UICamera.list;
        Camera currentCamera = UICamera.currentCamera;
        List<GameObject> ignoreList = new List<GameObject>(ignoreObjects);
        DepthEntry best = new DepthEntry();
        best.go = null;
        best.depth = 0;
        for (int i = 0; i < cameraList.size; ++i)
        {
            // Get a ray for the input position and current depth
            UICamera currCamera = cameraList.buffer[i];
            if (currCamera.enabled && NGUITools.GetActive(currCamera.gameObject))
            {
                currentCamera = currCamera.cachedCamera;

                // Convert to viewport space
                Vector3 viewPos = currentCamera.ScreenToViewportPoint(inPos);

                // If it's outside the camera's viewport, do nothing
                if (float.IsNaN(viewPos.x) || float.IsNaN(viewPos.y)) continue;
                if (viewPos.x < 0f || viewPos.x > 1f || viewPos.y < 0f || viewPos.y > 1f) continue;

                // Cast a ray into the screen
                Ray ray = currentCamera.ScreenPointToRay(inPos);

                // Raycast into the screen
                int mask = currentCamera.cullingMask & (int)currCamera.eventReceiverMask;
                // Ray length is the camera's rangeDistance when positive, else far minus near
                // clip: 1000 and 0.3 give 999.7.
                float dist = (currCamera.rangeDistance > 0f) ? currCamera.rangeDistance : (currentCamera.farClipPlane - currentCamera.nearClipPlane);

                RaycastHit[] hits = Physics.RaycastAll(ray, dist, mask);

                // Find the first object that is within the panels
                for (int t = 0; t < hits.Length; ++t)
                {
                    GameObject go = hits[t].collider.gameObject;

                    // Ignore the specified objects
                    if (ignoreList.Contains(go))
                    {
                        continue;
                    }

                    // Make sure the object is active
                    if (!go.activeSelf) continue;

                    // Ignore objects that are hidden under other widgets
                    UIWidget w = go.GetComponent<UIWidget>();
                    UIButton btn = go.GetComponent<UIButton>();
                    UIToggle toggle = go.GetComponent<UIToggle>();

                    //因为激活的按钮里面有很多功能需要OnHover等。这些都需要evn表现出来
                    if (btn == null && toggle == null)
                    {
                        continue;
                    }

                    if (w != null)
                    {
                        // Doesn't pass the test if not visible
                        if (!w.isVisible) continue;

                        // Invoke the hit test event -- used in cases where a panel isn't the one doing the clipping
                        if (w.hitCheck != null && !w.hitCheck.Invoke(hits[t].point)) continue;
                    }
                    else
                    {
                        // If there is no widget there present, check to see if the alpha of the parents is properly set
                        UIRect rect = NGUITools.FindInParents<UIRect>(go);
                        if (rect != null && rect.finalAlpha < 0.001f) continue;
                    }

                    int depth = NGUITools.CalculateRaycastDepth(go);

                    DepthEntry ent;
                    ent.go = go;
                    ent.depth = depth;
                    ent.hit = hits[t];
                    ent.point = hits[t].point;

                    if (!IsVisible(ref ent)) continue;

                    // best.go == null lets the first candidate win even when its depth is not
                    // above the starting 0.
                    if (best.go == null || depth > best.depth)
                    {
                        best = ent;
                    }
                }
            }
        }
        return best.go;
    }
}
