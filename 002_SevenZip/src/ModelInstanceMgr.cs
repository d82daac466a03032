/*
 * Keeps one display model per hero id under this object, along with a card camera per hero that
 * renders that model for its card, and cached background textures. Models enter through AddObject,
 * which also replaces a hero's model and rebuilds its card camera when one already exists. Card
 * cameras are created lazily at the model's child named Camera_Point1. ShowAttributeModle and
 * CloseAttributeModle build and remove a separate camera and scene for one model's detail view,
 * and RotateAttrCamera spins that model while the scene exists. Awake creates the dictionaries and
 * loads the prefabs that the lookups here depend on.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModelInstanceMgr : Singleton<ModelInstanceMgr>
{
    #region 私有属性 Private Member
    Dictionary<int, Camera>           CardCameraList;
    /// <summary>
    /// Background textures are keyed by background name, and getBackTexture falls back to loading
    /// when a name is missing.
    /// </summary>
    Dictionary<string, Texture>       backDic;
    	
    //物件池
    Dictionary<int, GameObject> ModelList;

    /// <summary>
    /// Lays the models out in a 30 by 30 cell grid under this object; Reposition runs after every
    /// add or replace.
    /// </summary>
    UIGrid mGrid;

    GameObject CardCameraPrefab;
    GameObject AttributeCameraPrefab;
    GameObject AttribtuteCameraInstance;

    GameObject HeroInfoScenePref;
    GameObject mHeroInfoSceneInstance;

    GameObject mViewTopLeft;
    GameObject mViewBottomRight;

    GameObject UpdateLevelEffPref;

    #endregion

    #region 公开方法  Public Method
    public void Awake()
    {
        CardCameraList = new Dictionary<int, Camera>();
        backDic = new Dictionary<string,Texture>();
        ModelList = new Dictionary<int, GameObject>();

        mGrid = this.gameObject.AddComponent<UIGrid>();
        mGrid.cellHeight = 30f;
        mGrid.cellWidth = 30f;
        transform.localPosition = ConstNum.MODEL_PARENT_POS;
        UpdateLevelEffPref = Resources.Load("UIs/Effect/UIeff/HeroLeveUp_eff") as GameObject;
        CardCameraPrefab = Resources.Load("UIs/Heroes/HeroPanel/HeroCardCamera") as GameObject;
        AttributeCameraPrefab = Resources.Load("UIs/Heroes/HeroPanel/HeroInfoPanel/AttributeCamera") as GameObject;

        HeroInfoScenePref = Resources.Load("UIs/Effect/HeroInfoFoundation") as GameObject;
    }

    /// <summary>
    /// Builds the cache only when no dictionary exists yet, loading ten entries named with a
    /// two-digit suffix; for example, i = 3 gives HeroBackground_03.
    /// </summary>
    public void loadAllBackground()
    {
        if (backDic == null)
        {
            backDic = new Dictionary<string, Texture>();
            for (int i = 1; i <= 10; i++ )
            {
                string tName = "HeroBackground_" + string.Format("{0:d2}", i);
                backDic[tName] = ResourceLoader.loadHeroBG(tName);
            }
        }

    }

    /// <summary>
    /// A miss loads the texture without storing it, so repeated misses load it again each time.
    /// </summary>
    public Texture getBackTexture( string tName )
    {
        if( backDic.ContainsKey(tName))
        {
            return backDic[tName];
        }
        return ResourceLoader.loadHeroBG(tName);
    }

    /// <summary>
    /// For each hero in HeroCardData's list that has no model yet, this loads the model for the
    /// hero's current avatar, registers it and builds its card camera, then turns both camera and
    /// model off. Heroes that already have a model are skipped even if their avatar changed;
    /// RefreshModel covers that case.
    /// </summary>
    public void LoadHeroModel()
    {
        HeroCardData heroInfo = Singleton<DataManager>.Instance.getData<HeroCardData>();
        foreach (HeroCardUnitData data in heroInfo.mHeroCardList)
        {
            GameObject model = TryGetModel(data.heroBaseData.heroId); 
            if (model == null)
            {	 
                int ModelID = HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(data.heroBaseData.heroId) , data.heroBaseData.avatarIndex );
                model = ResourceLoader.loadHeroModelForShow(ModelID);
                AddObject(data.heroBaseData.heroId, model);
                AddCardCamera(data.heroBaseData.heroId);
                SetCardCamera(data.heroBaseData.heroId,false);           
                model.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Cameras sit under their model's Camera_Point1, so destroying the models removes them too.
    /// The attribute camera and info scene are not touched here.
    /// </summary>
    public void ClearModel()
    {
        foreach (int ID in ModelList.Keys)
        {           
            GameObject.Destroy(ModelList[ID]);
        }
        ModelList.Clear();
        CardCameraList.Clear();
        backDic.Clear();
    }

    /// <summary>
    /// A new id with a non-null model is parented here at zero offset, unit scale and identity
    /// rotation, then put on the hero layer and stored. An existing id swaps in the new model and
    /// destroys the old one. If that hero had a card camera, a new one is built under the new
    /// model, since the old camera lived under the destroyed model.
    /// </summary>
    public void AddObject(int Id, GameObject Model)
    {
        if (!ModelList.ContainsKey(Id) && Model != null)
        {
            Model.transform.parent = this.gameObject.transform;
            Model.transform.localPosition = Vector3.zero;
            Model.transform.localScale = Vector3.one;
            Model.transform.localRotation = Quaternion.identity;
            
            ModelList.Add(Id, Model);    
            Tools.SetGameObjectLayer(Model,GameLayer.HeroLayer);      
            mGrid.Reposition();
        }
        else if (ModelList.ContainsKey(Id))
        {
            Model.transform.parent = this.gameObject.transform;
            Model.transform.localPosition = Vector3.zero;
            Model.transform.localScale = Vector3.one;
            Model.transform.localRotation = Quaternion.identity;

            GameObject oldGameObject = ModelList[Id];
            ModelList[Id] = Model;

          
            if( CardCameraList.ContainsKey(Id))
            {
                // This is read before the old model is destroyed, so the new camera takes the same
                // open or closed state as the old one.
                bool bold = CardCameraList[Id].gameObject.activeSelf;

                Transform[] childs = Model.GetComponentsInChildren<Transform>();

                foreach (Transform tf in childs)
                {
                    if (tf.name.Equals("Camera_Point1"))
                    {
                        GameObject CardObject = NGUITools.AddChild(tf.gameObject, CardCameraPrefab) as GameObject;
                        Camera cameratf = CardObject.GetComponent<Camera>();
                        CardCameraList[Id] = cameratf;

                        int nowAppearance = HeroCardData.getHeroCardUnitData(Id).heroBaseData.avatarIndex;
                        // The background is set only when the avatar index has a matching
                        // heroBGpicture entry; for example, index 2 needs at least three entries.
                        // Otherwise the prefab's own material texture stays, and the card aspect
                        // below is the same for every card camera built here.
                        if (nowAppearance < HeroDataStore.getDataByHeroID(Id).heroBGpicture.Length)
                        {
                            string tName = HeroDataStore.getBgNameOfAvatarIndex(HeroDataStore.getDataByHeroID(Id), nowAppearance);
                            CardObject.GetComponentInChildren<MeshRenderer>().material.mainTexture = Singleton<ModelInstanceMgr>.Instance.getBackTexture(tName);
                        }

                        cameratf.aspect = 0.569f;
                        CardCameraList[Id].gameObject.SetActive(bold);
                    }
                }



            }
            GameObject.Destroy(oldGameObject);
            Tools.SetGameObjectLayer(Model, GameLayer.HeroLayer);      
            mGrid.Reposition();
        }

    }

    public bool ContainModel( int Id ){
        return ModelList.ContainsKey(Id);
    }

    /// <summary>
    /// A stored model is activated and returned. An unknown id loads avatar 0's model rather than
    /// the hero's current avatar and stores it through AddObject.
    /// </summary>
    public GameObject GetModelBase(int heroId)
    {
        GameObject tf = null;

        if (ModelList.ContainsKey(heroId))
        {
            tf = ModelList[heroId];

            tf.SetActive(true);
        }
        else
        {
            int ModelID = HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(heroId) , 0);
            tf = ResourceLoader.loadHeroModelForShow(ModelID);
            AddObject(heroId, tf);
        }

        return tf;
    }

    public GameObject TryGetModel(int heroId)
    {
        if (ModelList.ContainsKey(heroId))
            return ModelList[heroId];
        return null;
    }

    /// <summary>
    /// AddObject replaces any existing model for the hero and rebuilds its card camera to match.
    /// </summary>
    public void RefreshModel(int heroId , int pAvatarIndex)
    {
        int ModelID = HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(heroId) , pAvatarIndex );
        GameObject model = ResourceLoader.loadHeroModelForShow(ModelID);
        AddObject(heroId, model);
    }

    /// <summary>
    /// Hides every Hero component under the model's parent and shows only this model. It then
    /// places the attribute camera and the info scene at the model's local position. Both are
    /// created once and reused until CloseAttributeModle destroys them. The viewport maps the area
    /// between TopLeft and BottomRight as seen by the camera on the object tagged UIParent. Returns
    /// null when the hero has no model.
    /// </summary>
    public Camera ShowAttributeModle(int Id , GameObject TopLeft  ,GameObject BottomRight )
    {
        mViewTopLeft = TopLeft;
        mViewBottomRight = BottomRight;
        Camera tCamera = null;
        GameObject model = TryGetModel(Id);
        if (model != null)
        {
            Hero[] objs = model.transform.parent.GetComponentsInChildren<Hero>();
            foreach (Hero obj in objs)
            {
                obj.gameObject.SetActive(false);
            }
            model.SetActive(true);
            if (AttribtuteCameraInstance == null)
            {
                AttribtuteCameraInstance = NGUITools.AddChild(this.transform.gameObject, AttributeCameraPrefab) as GameObject;
            }

            AttribtuteCameraInstance.transform.parent = this.transform;
            AttribtuteCameraInstance.transform.localPosition = model.transform.localPosition;
            AttribtuteCameraInstance.transform.localRotation = Quaternion.identity;
            AttribtuteCameraInstance.transform.localScale = Vector3.one;
 
            tCamera = AttribtuteCameraInstance.GetComponentInChildren<Camera>();

            #region  设置对应的ViewPort
            UIViewport tViewport = AttribtuteCameraInstance.GetComponentInChildren<UIViewport>();

            GameObject tUIParent = GameObject.FindWithTag("UIParent");
            Camera tUICamera = tUIParent.GetComponent<Camera>();
            tViewport.sourceCamera = tUICamera;
            tViewport.topLeft = mViewTopLeft.transform;
            tViewport.bottomRight = mViewBottomRight.transform;
            #endregion    
            
            if (mHeroInfoSceneInstance == null)
            {
                // The scene is created under the model and then reparented to this object, so it
                // neither follows the model's transform nor is destroyed along with the model.
                mHeroInfoSceneInstance = NGUITools.AddChild(model, HeroInfoScenePref) as GameObject;
            }


            mHeroInfoSceneInstance.transform.parent = this.transform;
            mHeroInfoSceneInstance.transform.localPosition = model.transform.localPosition;
            mHeroInfoSceneInstance.transform.localRotation = Quaternion.identity;
            mHeroInfoSceneInstance.transform.localScale = Vector3.one;
        }

        return tCamera;
    }

    public void CloseAttributeModle()
    {
        GameObject.Destroy(AttribtuteCameraInstance);
        GameObject.Destroy(mHeroInfoSceneInstance);
    }

   
    /// <summary>
    /// With bShow false, only an existing camera is turned off, and null is returned. With bShow
    /// true, the model is fetched or loaded, and an existing camera is turned on and returned.
    /// Otherwise a new camera is built at Camera_Point1 in its prefab's default active state.
    /// </summary>
    public Camera ShowModelCardBase( bool bShow , int Id )
    {
        Camera camera = null;
        if (bShow == false)
        {
            if (CardCameraList.ContainsKey(Id) && CardCameraList[Id] != null)
            {
                CardCameraList[Id].gameObject.SetActive(bShow);
            }
        }
        else
        {
            GameObject model = GetModelBase(Id);
            if (model != null)
            {
                if (CardCameraList.ContainsKey(Id))
                {
                    CardCameraList[Id].gameObject.SetActive(bShow);
                    return CardCameraList[Id].GetComponent<Camera>();
                }
                else
                {
                    Transform[] childs = model.GetComponentsInChildren<Transform>();

                    foreach (Transform tf in childs)
                    {
                        if (tf.name.Equals("Camera_Point1"))
                        {
                            GameObject CardObject = NGUITools.AddChild(tf.gameObject, CardCameraPrefab) as GameObject;
                            camera = CardObject.GetComponent<Camera>();
                            CardCameraList.Add(Id, camera);

                            int nowAppearance = HeroCardData.getHeroCardUnitData(Id).heroBaseData.avatarIndex;
                            if (nowAppearance < HeroDataStore.getDataByHeroID(Id).heroBGpicture.Length)
                            {
                                string tName = HeroDataStore.getBgNameOfAvatarIndex(HeroDataStore.getDataByHeroID(Id), nowAppearance);
                                CardObject.GetComponentInChildren<MeshRenderer>().material.mainTexture = Singleton<ModelInstanceMgr>.Instance.getBackTexture(tName);
                            }
                            
                            camera.aspect = 0.569f;
                        }
                    }
                   
                }
            }
        }
        return camera;
    }

    /// <summary>
    /// Returns the existing camera, or builds one at the model's first Camera_Point1 child. Returns
    /// null when the hero has no model or the model has no such child.
    /// </summary>
    public Camera AddCardCamera(int heroId)
    {
        if (CardCameraList.ContainsKey(heroId))
        {
            return CardCameraList[heroId].GetComponent<Camera>();
        }

        GameObject model = TryGetModel(heroId);

        if (model != null)
        {
            Transform[] childs = model.GetComponentsInChildren<Transform>();
            foreach (Transform tf in childs)
            {
                if (tf.name.Equals("Camera_Point1"))
                {
                    GameObject CardObject = NGUITools.AddChild(tf.gameObject, CardCameraPrefab) as GameObject;
                    Camera camera = CardObject.GetComponent<Camera>();
                    CardCameraList.Add(heroId, camera);

                    int nowAppearance = HeroCardData.getHeroCardUnitData(heroId).heroBaseData.avatarIndex;

                    if (nowAppearance < HeroDataStore.getDataByHeroID(heroId).heroBGpicture.Length)
                    {
                        string tName = HeroDataStore.getBgNameOfAvatarIndex(HeroDataStore.getDataByHeroID(heroId), nowAppearance);
                        CardObject.GetComponentInChildren<MeshRenderer>().material.mainTexture = Singleton<ModelInstanceMgr>.Instance.getBackTexture(tName);
                    }

                    camera.aspect = 0.569f;
                    return camera;

                }
            }

        }

        return null;
    }

    public Camera GetCardCamera( int heroId)
    {
        if (CardCameraList.ContainsKey(heroId))
        {
            return CardCameraList[heroId].GetComponent<Camera>();
        }
        return null;
    }

    public void SetCardCamera( int heroId , bool bOpen)
    {
        if( GetCardCamera(heroId)  !=  null)
        {
            GetCardCamera(heroId).gameObject.SetActive(bOpen);
        }
    }

    /// <summary>
    /// The model and the info scene turn by the same angle about the model's position, at 20
    /// degrees per second per unit of horizontal drag. For example, delta.x = 3 over a 0.02 s frame
    /// gives 1.2 degrees. Nothing turns while no info scene exists.
    /// </summary>
    public void RotateAttrCamera( int heroId ,Vector2 delta ){
        GameObject model = TryGetModel(heroId);
        if (mHeroInfoSceneInstance!= null)
        {
          
            model.transform.RotateAround(model.transform.position, -Vector3.up, delta.x * 20f * Time.deltaTime);
            mHeroInfoSceneInstance.transform.RotateAround(model.transform.position, -Vector3.up, delta.x  * 20f * Time.deltaTime);
        }
    }

    /// <summary>
    /// Each call adds another effect instance under the model, and nothing here removes it.
    /// </summary>
    public void PlayUpLevelEffect(int heroId)
    {
        GameObject model = TryGetModel(heroId);
        if (model != null)
        {
            NGUITools.AddChild(model, UpdateLevelEffPref );
        }
    }

    public void RepositionHeroPosition()
    {
        mGrid.Reposition();
    }
    #endregion

}
