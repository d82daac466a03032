/*
 * Shows one of three pedestal states by activating exactly one of three objects. setNormal also
 * loads the boss's display model under the normal pedestal, and rebuilds it only when the boss ID
 * changes.
 */
using UnityEngine;


//龛柱
public class BossBase : MonoBehaviour
{
    //------------------------------------------------------------
    public GameObject normalBase;//可以放英雄的基柱
    public GameObject emptyBase;//空基柱
    public GameObject lockedBase;//不可用基柱

    private GameObject bossModel;

    /// <summary>
    /// Starts at -1, so the first setNormal call with any other ID loads a model.
    /// </summary>
    private int bossID = -1;
    //------------------------------------------------------------
    public void setNormal(int pBossID)//放英雄
    {
        // A repeated ID skips the reload and only re-shows the pedestal with its existing model.
        if (bossID != pBossID)
        {
            bossID = pBossID;

            //先尝试清空
            if (bossModel != null)
            {
                Destroy(bossModel);
                bossModel = null;
            }
            // The boss ID leads to a monster (via defenceBossList), then a hero, and the monster's
            // avatarIndex picks the hero's model.
            GuildBossDetailMetadata dtl_meta = GuildBossDetailDataStore.getDataByBossID(bossID);
            MonsterMetadata montser_data = MonsterDataStore.getDataByID(dtl_meta.defenceBossList);
            HeroMetadata t_Metadata = HeroDataStore.getDataByHeroID(montser_data.heroID);

            bossModel = ResourceLoader.loadHeroModelForShow(HeroDataStore.getModelIdOfAvatarIndex(t_Metadata, montser_data.avatarIndex), false);
            bossModel.transform.parent = normalBase.transform;
            // Reset local transform so the model sits at the pedestal's origin.
            bossModel.transform.localPosition = Vector3.zero;
            bossModel.transform.localRotation = Quaternion.identity;
            bossModel.transform.localScale = Vector3.one;
        }

        normalBase.SetActive(true);
        emptyBase.SetActive(false);
        lockedBase.SetActive(false);
    }

    public void setEmpty()
    {
        // Hiding normalBase also hides, but keeps, the model parented to it.
        normalBase.SetActive(false);
        emptyBase.SetActive(true);
        lockedBase.SetActive(false);
    }

    public void setLocked()
    {
        normalBase.SetActive(false);
        emptyBase.SetActive(false);
        lockedBase.SetActive(true);
    }
}
