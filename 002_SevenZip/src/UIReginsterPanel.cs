/*
 * Holds the registration panel's name, password and repeat-password inputs and adds no behaviour.
 */
using UnityEngine;
/// <summary>
/// 登录界面的注册面板
/// </summary>
public class UIReginsterPanel : UIBasePanel
{
    #region UI组件
    public UIInput nameInput;
    public UIInput passInput;
    public UIInput repassInput;
    #endregion


}
