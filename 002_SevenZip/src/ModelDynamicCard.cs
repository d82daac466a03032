using UnityEngine;

/// <summary>
/// Shows a camera's view on a UITexture through one reused 512×512 render texture.
/// </summary>
public class ModelDynamicCard : MonoBehaviour
{
    RenderTexture mRenderTexture;
    UITexture mUITexture;

    Camera mNowCamera;
    Camera mLastCamera;
   

    public void Init( Camera pCamera )
    {
        // The previous camera is released only if it still draws into this texture, so
        // a camera now owned by another card is left alone.
        if( mNowCamera != null && mNowCamera != pCamera && mNowCamera.targetTexture == mRenderTexture )
        {
            mNowCamera.targetTexture = null;
        }
        mLastCamera = mNowCamera;
        mNowCamera = pCamera;
        
        if (mUITexture == null)
        {
            mUITexture = this.gameObject.GetComponent<UITexture>();
        }
        if (pCamera != null)
        {
            if (mRenderTexture == null)
            {
                mRenderTexture = new RenderTexture(512, 512 , 10 , RenderTextureFormat.Default);
            }
            else
            {
                // The texture is reused and its old contents are discarded before the new camera
                // draws into it.
                mRenderTexture.DiscardContents();
            }
            pCamera.targetTexture = mRenderTexture;
            mUITexture.mainTexture = mRenderTexture;
            mUITexture.enabled = true;
        }        
    }
}
