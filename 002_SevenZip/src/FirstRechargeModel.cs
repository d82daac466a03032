/*
 * Shows a rotatable 3D hero model for the first-recharge screen and renders it into a UI texture.
 * Init points the UIViewport at the UI camera and two corner transforms, and SetTexture sends the
 * model camera into a render texture shown by a UITexture. ShowModel loads each model id once,
 * caches it in mModelList, and keeps only the requested model active. PlayAnimation and
 * RotateModel act on that active model, so ShowModel has to be called first.
 */
using UnityEngine;
using System.Collections.Generic;
public class FirstRechargeModel : MonoBehaviour 
{
    public UIViewport mViewPort;
    public Camera mViewCarmere;
    public Transform ModelPostionl;
    public GameObject SceneEff1;
    public GameObject SceneEff2;
   
    public void Init(Transform pTopLeft, Transform pBottomRight) 
    {
        // The viewport maps the screen rectangle between the two corner transforms, as seen by the
        // UI root camera, onto the model camera.
        this.mViewPort.sourceCamera = Singleton<UIWindowManager>.Instance.UIParent.camera;
        this.mViewPort.topLeft = pTopLeft;
        this.mViewPort.bottomRight = pBottomRight;
    }

    GameObject mModel=null;
    RenderTexture mRenderTexture = null;
    HeroActionManager mHeroActionManager = null;

    /// <summary>
    /// Cache keyed by model id. Each model is loaded once and afterwards only switched on or off.
    /// </summary>
    Dictionary<int, GameObject> mModelList = new Dictionary<int, GameObject>();

    public void ShowModel(int pModelId) 
    {
        // A new model is parented under ModelPostionl and given a zeroed local transform. A cached
        // model only has its rotation reset, which undoes earlier RotateModel spins.
        if (!mModelList.ContainsKey(pModelId))
        {
            this.mModel = ResourceLoader.loadHeroModelForShow(pModelId, false);
            this.mModel.transform.parent = this.ModelPostionl;
            this.mModel.transform.localPosition = Vector3.zero;
            this.mModel.transform.localScale = Vector3.one;
            this.mModel.transform.localRotation = Quaternion.identity;

            mModelList.Add(pModelId,mModel);
        }
        else 
        {
            mModel = mModelList[pModelId];
            mModel.transform.localRotation = Quaternion.identity;
            mModel.gameObject.SetActive(true);
        }

        // Deactivates every cached model except the one requested, so only one is ever visible.
        foreach (int tModelId in mModelList.Keys) 
        {
            mModelList[tModelId].SetActive(tModelId == pModelId);
        }
    }


    public void ShowModel(int pHeroId,int pAvaterIndex) 
    {
        // Resolves the model id from the hero's avatar index, so two avatars of one hero are
        // cached as separate models.
        int tModelId = HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(pHeroId),pAvaterIndex);
        if (!mModelList.ContainsKey(tModelId))
        {
            
            this.mModel = ResourceLoader.loadHeroModelForShow(tModelId, false);
            this.mModel.transform.parent = this.ModelPostionl;
            this.mModel.transform.localPosition = Vector3.zero;
            this.mModel.transform.localScale = Vector3.one;
            this.mModel.transform.localRotation = Quaternion.identity;
            mModelList.Add(tModelId, mModel);
        }
        else
        {
            mModel = mModelList[tModelId];
            mModel.transform.localRotation = Quaternion.identity;
            mModel.gameObject.SetActive(true);
        }

        foreach (int tModelIdTmp in mModelList.Keys)
        {
            mModelList[tModelIdTmp].SetActive(tModelIdTmp == tModelId);
        }

        // Hero id 1 gets SceneEff2, and every other hero gets SceneEff1.
        this.SceneEff1.gameObject.SetActive(pHeroId != 1);
        this.SceneEff2.gameObject.SetActive(pHeroId == 1);
    }


    #region 按钮事件
    public void RotateModel(Vector2 delta) 
    {
        if (mModel != null)
        {
            // Spins about the model's own vertical axis by delta.x × 20 × deltaTime degrees. For
            // example, delta.x 10 at a 0.02 s frame turns it 4 degrees.
            mModel.transform.RotateAround(mModel.transform.position, -Vector3.up, delta.x * 20 * Time.deltaTime);
        }
    }
    #endregion

    public void SetTexture(UITexture pUITexture)
    {
        if (mViewCarmere != null)
        {
            // An aspect of 0.75 is a 3:4 view, drawn into a square 512×512 texture.
            mViewCarmere.aspect = 0.75f;

            // The render texture is created once and reused. Later calls only discard its old
            // contents before it is bound again.
            if (mRenderTexture == null)
            {
                this.mRenderTexture = new RenderTexture(512, 512, 10, RenderTextureFormat.Default);
            }
            else 
            {
                this.mRenderTexture.DiscardContents();
            }

            mViewCarmere.targetTexture = this.mRenderTexture;
            pUITexture.mainTexture = mRenderTexture;
        }
    }

    public void PlayAnimation(int pHeroId, int pAvaterIndex) 
    {
        // The voice line uses the model id of avatar index 0, while initHero below uses the chosen
        // avatar's model id.
        Singleton<SoundManager>.Instance.playHeroSayingSound(HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(pHeroId), 0));
        mHeroActionManager = mModel.GetComponent<HeroActionManager>();
        Hero tHero = mModel.GetComponent<Hero>();
        tHero.initHero(HeroGroup.None, HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(pHeroId), pAvaterIndex), 0);
        // Adds a HeroActionManager on first use. It is only initialised when the model has a Hero
        // component, and it is reused on later calls.
        if (mHeroActionManager == null)
        {
            this.mHeroActionManager = mModel.AddComponent<HeroActionManager>();

            if (mModel.GetComponent<Hero>() != null)
            {
                this.mHeroActionManager.initActionManager(tHero);
            }
        }
        this.mHeroActionManager.playOnce("Victory", true);
	}

    void OnDestroy() 
    {
        // Only the id-to-model references are dropped here. The model objects themselves are not
        // destroyed.
        mModelList.Clear();
    }
}
