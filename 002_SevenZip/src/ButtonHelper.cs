/*
 * Forwards a click by sending the configured message name and string to the target, tolerating
 * targets with no receiver.
 */
using UnityEngine;

public class ButtonHelper : MonoBehaviour {
    public GameObject target ;
    public string functionName;
    public string message;
    public void callFunction() {
        target.SendMessage(functionName,message,SendMessageOptions.DontRequireReceiver) ;
    }
}
