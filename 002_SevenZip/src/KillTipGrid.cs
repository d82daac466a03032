using UnityEngine;

public class KillTipGrid : MonoBehaviour
{
    public UIGrid tipGrid;

    [SerializeField] private GameObject killTipPrefab;   

    /// <summary>
    /// Names count down from 9, so later tips sort earlier by name in the grid; after nine tips the
    /// numbers go negative.
    /// </summary>
    private int tipCount = 9;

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
