/*
 * Decides whether a finished score battle was a win, loss or draw, and shows it with the score
 * earned. ScoreBattleResultConfig works out the outcome from the two camps' star totals.
 * ScoreBattleResultDetail shows the matching panel and closes with a reverse scale tween.
 */
using UnityEngine;

public class ScoreBattleResultConfig {

	/// <summary>
	/// 1 means win, -1 means loss and 0 means draw.
	/// </summary>
	public int resultState;
	public int rewardScore;

	public static ScoreBattleResultConfig configScoreBattleResult(ScoreBattleCheckData pData){
		
		ScoreBattleResultConfig tConfig = new ScoreBattleResultConfig();
		// Only the camps' total stars decide the outcome. For example, friend 12 against enemy 9
		// gives 1, and 9 against 9 gives 0.
		if(pData.battleDetail.friendCamp.totalStar > pData.battleDetail.enemyCamp.totalStar){
			tConfig.resultState = 1;
		}else if(pData.battleDetail.friendCamp.totalStar < pData.battleDetail.enemyCamp.totalStar){
			tConfig.resultState = -1;
		}else{
			tConfig.resultState = 0;
		}
		tConfig.rewardScore = pData.gainScore;
		return tConfig;
	}
}

public class ScoreBattleResultDetail : MonoNotifier {
	
	private ScoreBattleResultConfig config;
	
	public GameObject winPart;
	public GameObject losePart;
	public GameObject drawPart;

	public UILabel labelScore;
	
	public TweenScale mTweenScale;
	
	public void initScoreBattleResultDetail(ScoreBattleResultConfig pConfig){

		config = pConfig;

		winPart.SetActive(false);
		losePart.SetActive(false);
		drawPart.SetActive(false);
		// Exactly one of the three panels ends up active, because resultState is always 1, -1 or
		// 0.
		winPart.SetActive(config.resultState == 1);
		losePart.SetActive(config.resultState == -1);
		drawPart.SetActive(config.resultState == 0);

		labelScore.text = "+"+config.rewardScore.ToString();
	}
	
	public void closeDetail(){
		// The panel is destroyed only after the reverse scale tween finishes.
		mTweenScale.onFinished.Add(new EventDelegate(close));
		mTweenScale.PlayReverse();
	}
	
	private void close(){
		Destroy(gameObject);
	}
}
