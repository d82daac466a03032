/*
 * Lets other code fire triggerEvent on demand; it does nothing when there are no subscribers.
 */
using UnityEngine;

public class StoryTrigger : MonoBehaviour {

    public event EventWithNoArgs triggerEvent;

    public void trigger() {

        if (triggerEvent != null) {

            triggerEvent();
        }
    }
}
