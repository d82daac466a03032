/*
 * Fills a popup showing a boss battle's outcome: it toggles the win or lose parts, sets the labels
 * and adds one drop icon per reward item under the grid. closeDetail plays the scale tween
 * backwards and destroys the popup when it finishes.
 */
using UnityEngine;

public class BossBattleResultDetail : MonoNotifier 
{
	private BossBattleResultConfig config;

	public GameObject winPart;
	public GameObject losePart;
	public UILabel labelWin;
	public UILabel labelLose;
	public UILabel labelGold;
	public UIGrid itemGrid;
	public UISprite WinSpirte;
	public UISprite LoseSprite;
	public TweenScale mTweenScale;
	public GameObject DropItemPrefab;

	public void initBossBattleResultDetail(BossBattleResultConfig pConfig)
	{
		config = pConfig;

		winPart.SetActive(config.isWin);
		losePart.SetActive(!config.isWin);

		// The template stays hidden; each clone below is activated individually.
		DropItemPrefab.SetActive(false);

		if (config.isWin)
		{
			labelWin.text = string.Format(Localization.Get("BossBattle_Win"), config.bossName);
		}
		else
		{
			labelLose.text = Localization.Get("BossBattle_Lose");
		}

		foreach (ResourceData resource in pConfig.itemList) 
		{
			GameObject go = NGUITools.AddChild (itemGrid.gameObject, DropItemPrefab);
			go.SetActive (true);
			go.transform.localScale = new Vector3 (1, 1, 1);
			CountItemIcon icon = go.GetComponent<CountItemIcon>();
			icon.InitItem (resource.Value1, resource.Value2, false);
		}
		labelGold.text = "+" + config.guildGold.ToString ();

		WinSpirte.MakePixelPerfect ();
		LoseSprite.MakePixelPerfect ();
	}
	
	public void closeDetail()
	{
		// close runs only after the reverse tween ends, so the popup shrinks before it is
		// destroyed.
		mTweenScale.onFinished.Add (new EventDelegate(this.close));
		mTweenScale.PlayReverse ();
	}
	
	private void close()
	{
		Object.Destroy(gameObject);
	}
}
