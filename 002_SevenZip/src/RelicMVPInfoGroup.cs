/*
 * Fills one MVP row from a RelicMVPInfo and, when its view button is pressed, hands that info to
 * the owning RelicMvpTeamPanel to show the team details. A null entry shows an empty row with zero
 * values and the button disabled.
 */
using UnityEngine;

public class RelicMVPInfoGroup : MonoBehaviour
{
    public UITexture    Icon;
    public UILabel      NameLabel;
    public UILabel      HonourLabel;
    public UILabel      KillCountLabel;
    public UIButton     ViewButton;

    private RelicMVPInfo mRelicMVPInfo;
    private RelicMvpTeamPanel mPanel;

    public void InitMVPInfo(RelicMVPInfo tData,RelicMvpTeamPanel tPanel)
    {
        mRelicMVPInfo = tData;
        mPanel = tPanel;
        if(tData == null )
        {
            ViewButton.isEnabled = false;
            NameLabel.text = Localization.Get("Empty");
            HonourLabel.text = "0";
            KillCountLabel.text = "0";
            return;
        }
        ViewButton.isEnabled = true;
        Icon.mainTexture = ResourceLoader.loadHeroIcon(tData.Icon);
        NameLabel.text = tData.Name;
        HonourLabel.text = tData.Honour.ToString();
        KillCountLabel.text = tData.KillCount.ToString();
    }

    /// <summary>
    /// Both references come from the last InitMVPInfo, so a null entry or a missing panel makes the
    /// press do nothing.
    /// </summary>
    public void OnViewButton()
    {
        if(mPanel != null && mRelicMVPInfo != null)
        {
            mPanel.OpenMvpInfoPanel(mRelicMVPInfo);
        }
    }
}
