/*
 * Lets the player type or randomize a new name and confirms it through a yes/no dialog before
 * requesting the change. While nameChangeCount is zero or below, the change is presented as free.
 * Otherwise it costs diamonds, and a balance under 500 leads instead to a dialog that can open the
 * VIP recharge screen. A Yes in the confirmation dialog sends the input text through OnDlgResult.
 */
using UnityEngine;

public class ChangeNamePanel : UIWindow
{
    public TweenScale SelectNameTween;
    public UIInput NameInput;

    public GameObject FreeObject;
    public GameObject CostObject;
    protected override void OnOpen(params object[] args)
    {
        // args[0] must be an int depth, and the panel is placed one above it.
        int tDepth = (int)args[0];
        gameObject.GetComponent<UIPanel>().depth = tDepth + 1;
        SelectNameTween.onFinished.Clear();
        SelectNameTween.PlayForward();
        // Prefills the input with the player's current name.
        NameInput.value = DataManager.Instance.getData<PlayerDetailData>().playerName;

        // Exactly one of the two markers is shown: free when the change count is zero or below,
        // cost otherwise.
        FreeObject.SetActive(PlayerDetailData.getCurrent().nameChangeCount <= 0);
        CostObject.SetActive(PlayerDetailData.getCurrent().nameChangeCount > 0);
    }

    public void OnOKButton() {
        // Queues CloseWindow to run the next time the tween finishes; the tween is not played
        // here.
        SelectNameTween.onFinished.Add(new EventDelegate(CloseWindow));
        if (PlayerDetailData.getCurrent().nameChangeCount > 0)
        {
            // Compares the diamond balance against 500. The cost text shown comes from the
            // localized CostDiamondChangename string.
            if (PlayerDetailData.getCurrent().diamond >= 500)
            {
                string tCost = Localization.Get("CostDiamondChangename");
                DlgYesNoUIData tDlgData = new DlgYesNoUIData(OnDlgResult, string.Empty, tCost, DlgYesNoType.YesNo, string.Empty, string.Empty, true);
                UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo, tDlgData);
            }
            else
            {
                // Uses OnNotEnoughDiamondDlg as its callback, so Yes leads to recharge instead of
                // renaming.
                DlgYesNoUIData tDlgData = new DlgYesNoUIData(OnNotEnoughDiamondDlg, Localization.Get("NotEnoughDiamond"), Localization.Get("NotEnoughDiamondTips"), DlgYesNoType.YesNo, string.Empty, string.Empty, true);
                UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo, tDlgData);
            }
        }
        else
        {
            string tCost = Localization.Get("FreeSureChangeName");
            DlgYesNoUIData tDlgData = new DlgYesNoUIData(OnDlgResult, string.Empty, tCost, DlgYesNoType.YesNo, string.Empty, string.Empty, true);
            UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo, tDlgData);
        }
    }

    /// <summary>
    /// Only a Yes sends the request, using whatever text is in the input at that moment.
    /// </summary>
    void OnDlgResult(int pResult)
    {
        if (pResult == (int)DlgButtonType.Yes)
        {
            PlayerChangeNameData.requestChangeNameData(NameInput.value);
        }
    }

    /// <summary>
    /// Yes opens the VIP window on its recharge tab; any other result does nothing.
    /// </summary>
    void OnNotEnoughDiamondDlg(int result)
    {
        if (result == (int)DlgButtonType.Yes)
        {
            UIWindowManager.Instance.OpenWindow(WindowID.VipSystem, (int)eVipEnumType.RechargeVip);
        }
    }

    public void OnCancelButton()
    {
        // Appends CloseWindow without clearing; OnOpen clears the list on the next open.
        SelectNameTween.onFinished.Add(new EventDelegate(CloseWindow));
        SelectNameTween.PlayReverse();
    }

    public void OnRandomButton()
    {
        NameInput.value = RandomNameDataStore.getRandomName();
    }
}
