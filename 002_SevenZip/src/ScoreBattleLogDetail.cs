/*
 * Shows a scrollable battle log. ScoreBattleLogConfig holds a copy of the reports. This class acts
 * as its own ListView delegate, returning one ScoreBattleLogCell per report, and it destroys
 * itself after its closing scale tween.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoreBattleLogConfig {
    public List<ReportItem>         logs;
    
    /// <summary>
    /// Copies the list, so later changes to the caller's list do not change the row count the
    /// ListView asked for.
    /// </summary>
    public static ScoreBattleLogConfig configScoreBattleLog(List<ReportItem> pReports) {
        return new ScoreBattleLogConfig {
            logs = new List<ReportItem>(pReports)
        };
    }
}

public class ScoreBattleLogDetail : MonoNotifier, ListViewDelegate {
    private ScoreBattleLogConfig        config;

    public ListView                     logList;
    public TweenScale                   mTweenScale;

    [SerializeField]
    private GameObject                  logCellPrefab;

    public void initScoreBattleLogDetail(ScoreBattleLogConfig pConfig) {
        config = pConfig;
        // The delegate must be set before reloadData, because the reload asks it for the cell
        // count and the cells.
        logList.setDelegate(this);
        logList.reloadData();
    }

    public void closeDetail() {
        // Destruction waits until the reversed scale tween finishes, through the onFinished
        // callback.
        mTweenScale.onFinished.Add(new EventDelegate(close));
        mTweenScale.PlayReverse();
    }

    private void close() {
        Destroy(gameObject);
    }

    public int numberOfCells(UIGrid pContainer) {
        return config.logs.Count;
    }

    /// <summary>
    /// A new cell is instantiated under the grid for each index, and its config is built from the
    /// report at that index.
    /// </summary>
    public ListCell configCellWithIndex(UIGrid pContainer, int pIndex) {
        ScoreBattleLogCell cell = NGUITools.AddChild(pContainer.gameObject, logCellPrefab).GetComponent<ScoreBattleLogCell>();
        cell.initScoreBattleLogCell(ScoreBattleLogCellConfig.configScoreBattleLogCell(config.logs[pIndex]));
        return cell;
    }

    public void finishLoading(UIGrid pContainer) { }
}
