using UnityEngine;

public class KillTipGrid : MonoBehaviour
{
    public UIGrid tipGrid;

    [SerializeField] private GameObject killTipPrefab;   

    /// <summary>
    /// Names count down from int.MaxValue, so later tips sort earlier by name in the grid; the
    /// names keep ten digits for the first billion tips.
    /// </summary>
    private int tipCount = int.MaxValue;

    public void addTip(KillTipConfig pConfig)
    {
        KillTip tip = NGUITools.AddChild(tipGrid.gameObject, killTipPrefab).GetComponent<KillTip>();
        tip.name = "KillTip_" + tipCount;
        tipCount--;
        tip.initKillTip(pConfig);

        // Reposition is needed after each AddChild, or the new tip overlaps the previous one.
        tipGrid.Reposition();
    }
}
