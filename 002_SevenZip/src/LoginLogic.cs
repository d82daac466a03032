/*
 * Base for the login strategies: Awake attaches a ServerHttpHandler, loads its URLs from file and
 * sends the start request. The four virtual hooks do nothing until a subclass overrides them.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LoginLogic : MonoBehaviour {
    [HideInInspector]
    public ServerHttpHandler serverHttpHandler;

    void Awake()
    {
        serverHttpHandler = this.gameObject.AddComponent<ServerHttpHandler>() as ServerHttpHandler;
        serverHttpHandler.initURLsFromFile();
        serverHttpHandler.requestStart();
    }

    public virtual void startLogic() {
    
    }

    public virtual void Login() { 
    
    }
    public virtual void Logout() {
    
    }
    public virtual void verifyAccount() {
    
    }

}
