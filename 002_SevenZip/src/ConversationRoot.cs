/*
 * Plays a scripted dialogue. OnOpen turns the int[] of conversation IDs into parallel arrays of
 * localized text, speaker hero ID and portrait side. Each ClickScreen advances CurrentIndex, and
 * the window closes once it passes the last line. UpdateConversation shows only the speech panel
 * whose index equals the current portrait side. It also replaces the model under heroParent with
 * the speaker's and aims heroCamera from the model's "Camera_Point2" node. That camera renders
 * into a texture made in Start, which the active panel shows as the portrait.
 */
using UnityEngine;

public class ConversationRoot : UIWindow {

    string[] contents;
    int[] roleIds;
    int[] roleHeadDir;
    public Camera heroCamera;
    public GameObject heroParent;

    RenderTexture rt;
    public ConversationPanel[] converstationPanels;
    public int CurrentIndex;

    void Start()
    {
        // The texture is made once per component. Start then refreshes the conversation so the
        // active panel picks up the new texture.
        if (rt == null)
        {
            // RGB565 is used when the device supports it, otherwise the default format.
            RenderTextureFormat format = RenderTextureFormat.RGB565;
            if (!SystemInfo.SupportsRenderTextureFormat(format))
            {
                format = RenderTextureFormat.Default;
            }

            // Half the camera's pixel size on each side, with a 24-bit depth buffer: a 1280x720
            // camera gives 640x360.
            rt = new RenderTexture(Mathf.FloorToInt(heroCamera.pixelWidth * 0.5f),
                Mathf.FloorToInt(heroCamera.pixelHeight * 0.5f), 24, format);
            // DontSave keeps the texture out of scene saving and unused-asset unloading, so it
            // lives until destroyed explicitly.
            rt.hideFlags = HideFlags.DontSave;

            heroCamera.targetTexture = rt;
            heroCamera.aspect = 1.778894f;
			UpdateConversation();
        }
    }

    protected override void OnOpen(params object[] args)
    {
        myPanel.depth = 210;
        CurrentIndex = 0;
        if (args.Length > 0)
        {
            int[] ids = (int[])args[0];
            contents = new string[ids.Length];
            roleIds = new int[ids.Length];
            roleHeadDir = new int[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                ConversionMetadata data = ConversionDataStore.getDataByID(ids[i]);
                contents[i] = Localization.Get(data.contentID.ToString());
                roleIds[i] = data.roleID;
                roleHeadDir[i] = data.portraitSide;
            }
        }
        UpdateConversation();
    }

    public void ClickScreen()
    {
        CurrentIndex++;

        // A click on the last line closes the window: with 3 lines, the third click makes
        // CurrentIndex 3 and closes.
        if (CurrentIndex < roleIds.Length)
        {
            UpdateConversation();
			Singleton<SoundManager>.Instance.playerUISound(UISoundType.Click);
        }
        else
        {
            CloseWindow();
        }
    }

    [ContextMenu("UpdateConversation")]
    void UpdateConversation()
    {
        
        // Stops any call that comes after the last line, such as one from the context menu.
        if (CurrentIndex >= roleIds.Length)
        {
            return;
        }

        for (int i = 0; i < converstationPanels.Length; i++)
        {
            // portraitSide is used directly as an index into converstationPanels, so it must be
            // below that array's length.
            if (roleHeadDir[CurrentIndex] == i)
            {
                converstationPanels[i].gameObject.SetActive(true);
            }
            else
            {
                converstationPanels[i].gameObject.SetActive(false);
            }
        }

        ConversationPanel CCP =converstationPanels[roleHeadDir[CurrentIndex]];
        HeroMetadata jsd =HeroDataStore.getDataByHeroID(roleIds[CurrentIndex]);

        CCP.nameLable.text=HeroDataStore.getNameOfAvatarIndex(jsd,0);
        CCP.contentLabel.text = contents[CurrentIndex];
        CCP.heroTexture.mainTexture = rt;
		// Earlier speaker models are removed. Destroy takes effect at the end of the frame, so
		// they remain alongside the new model until then.
		foreach (Transform c in heroParent.transform)
		{
			Destroy(c.gameObject);
		}

        GameObject main = ResourceLoader.loadHeroModelForBattle(HeroDataStore.getModelIdOfAvatarIndex(jsd, 0), false);
        main.transform.parent = heroParent.transform;
        main.transform.localPosition = Vector3.zero;
        main.transform.localScale = Vector3.one;
        main.transform.localEulerAngles = Vector3.zero;

        Hero tHero = main.GetComponent<Hero>();
        tHero.initHero(HeroGroup.None, HeroDataStore.getModelIdOfAvatarIndex(jsd, 0), -1);

        // Starts from a direct child named like this window's GameObject. Any descendant named
        // "Camera_Point2" replaces it, and the last one found wins.
        Transform t = main.transform.Find(name);

        Transform[] transforms = main.transform.GetComponentsInChildren<Transform>();
		foreach (Transform ts in transforms)
		{
			if (ts.name.Equals("Camera_Point2"))
			{
				t = ts;
			}
		}
        if (t != null)
        {
            // A temporary child with zero local offset takes on the anchor's world pose, which is
            // copied to the camera before the helper is destroyed.
            GameObject camP = new GameObject();
            camP.transform.parent = t;
            camP.transform.localPosition = Vector3.zero;
            camP.transform.localEulerAngles = Vector3.zero;
            camP.transform.localScale = Vector3.one;
            heroCamera.transform.position = camP.transform.position;
            heroCamera.transform.eulerAngles = camP.transform.eulerAngles;
            heroCamera.transform.rotation = camP.transform.rotation;
            Destroy(camP);
        }
    }
}
