/*
 * Shows a guild boss's hero model under bossPosition, rebuilding it only when a different boss ID
 * is requested.
 */
using UnityEngine;

public class BossPreview : MonoBehaviour
{

	public Transform bossPosition;
	private GameObject bossModel;
	/// <summary>
	/// Starting at -1 makes the first setModel call with any other ID load a model.
	/// </summary>
	private int bossID = -1;

	public BossPreview()
	{
	}

	public void setModel(int pBossID)
	{
		if (this.bossID == pBossID)
		{
			return;
		}

		this.bossID = pBossID;
		if (bossModel != null)
		{
			UnityEngine.Object.Destroy(bossModel);
			bossModel = null;
		}

		// Boss metadata leads to its monster, then its hero, whose model is picked by the
		// monster's avatar index.
		GuildBossDetailMetadata bossMetadata = GuildBossDetailDataStore.getDataByBossID(bossID);
		MonsterMetadata monsterMetadata = MonsterDataStore.getDataByID(bossMetadata.defenceBossList);
		HeroMetadata heroMetadata = HeroDataStore.getDataByHeroID(monsterMetadata.heroID);
		bossModel = ResourceLoader.loadHeroModelForShow(HeroDataStore.getModelIdOfAvatarIndex(heroMetadata, monsterMetadata.avatarIndex), false);
		bossModel.transform.parent = bossPosition;
		// Resetting local transform values places the model exactly at bossPosition.
		bossModel.transform.localPosition = Vector3.zero;
		bossModel.transform.localRotation = Quaternion.identity;
		bossModel.transform.localScale = Vector3.one;
	}
}
