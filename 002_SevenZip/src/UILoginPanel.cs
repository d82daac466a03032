/*
 * Holds the login panel's name and password input fields and adds no behaviour.
 */
using UnityEngine;

/// <summary>
/// 登录界面的登录面板
/// </summary>
public class UILoginPanel : UIBasePanel
{
    #region UI组件
    public UIInput nameInput;
    public UIInput passInput;
    #endregion


}
