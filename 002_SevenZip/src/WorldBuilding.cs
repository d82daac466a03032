/*
 * Passes its index to clickEvent subscribers whenever click is called.
 */
using UnityEngine;

public class WorldBuilding : MonoBehaviour { 

    public int index;

    public event EventWithOneArg<int> clickEvent;

    public void click() {

        if (clickEvent != null) {
            clickEvent(index);
        }

    }
}
