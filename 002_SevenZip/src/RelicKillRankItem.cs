/*
 * Fills one kill-rank row with the rank, player name and kill count.
 */
using UnityEngine;

public class RelicKillRankItem : MonoBehaviour
{
	public UILabel RankLabel;

	public UILabel NameLabel;

	public UILabel KillCountLabel;

	public void InitItem(KillRankData tData)
	{
		RankLabel.text = tData.Rank.ToString();
		NameLabel.text = tData.PlayerName;
		KillCountLabel.text = tData.KillCount.ToString();
	}
}
