/*
 * Shows one of several tower state objects according to a ratio and spawns a transition effect
 * when the state changes.
 */
using UnityEngine;

public class RelicTowerStater : MonoBehaviour
{

    public GameObject changeStatePrefab;

    public GameObject[] stateObjects;

    /// <summary>
    /// Index of the active entry in stateObjects, as returned by getStateNumber.
    /// </summary>
    private int currentState;

    /// <summary>
    /// 初始化状态
    /// </summary>
    public void setInitState(float pRatio)
    {
        // Sets the state without spawning the transition effect.
        int index = getStateNumber(pRatio);
        currentState = index;
        for (int i = 0; i < stateObjects.Length; i++)
        {
            if (i == currentState)
            {
                stateObjects[i].SetActive(true);
            }
            else
            {
                stateObjects[i].SetActive(false);
            }
        }
    }

    public void setCurrentState(float pRatio)
    {
        int index = getStateNumber(pRatio);
        // The effect spawns only when the ratio moves into a different band, and it is placed at
        // the origin of this object's parent.
        if (currentState != index)
        {
            //播放转换特效
            var go = (GameObject)GameObject.Instantiate(changeStatePrefab);
            go.transform.parent = this.transform.parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
        }

        currentState = index;

        // Activates only the entry at currentState; if stateObjects has fewer entries than that
        // index, all entries are hidden.
        for (int i = 0; i < stateObjects.Length; i++)
        {
            if (i == currentState)
            {
                stateObjects[i].SetActive(true);
            }
            else
            {
                stateObjects[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Maps the ratio to bands: above 0.75 gives 0, above 0.25 gives 1, above 0 gives 2, and
    /// anything else gives 3. For example, 0.75 gives 1, 0.1 gives 2, and 0 or a negative value
    /// gives 3.
    /// </summary>
    private int getStateNumber(float pRatio)
    {
        int index = 0;

        if (pRatio > 0.75f)
        {
            index = 0;
        }
        else if (pRatio > 0.25f)
        {
            index = 1;
        }
        else if (pRatio > 0f)
        {
            index = 2;
        }
        else
        {
            index = 3;
        }

        return index;
    }
}
