/*
 * Sends the username and password held in DataManager straight to the HTTP login request.
 */
using UnityEngine;

public class AccountLoginLogic : LoginLogic {

    public override void startLogic()
    {
    }

    public override void Login()
    {
        serverHttpHandler.requestLogin(Singleton<DataManager>.Instance.username, Singleton<DataManager>.Instance.password);
    }
}
