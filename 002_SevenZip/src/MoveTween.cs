/*
 * Moves a GameObject in a straight line to a target point over a fixed duration, using a MoveTween
 * component that translates the transform at a constant world-space velocity each frame. moveTo
 * reuses or adds the component and calls startMoving, which computes the velocity. Update then
 * steps the transform until the remaining time reaches zero, and the component then removes
 * itself. Frame time comes from an SWP_TimedGameObject on the mover or on a given time-source
 * object, falling back to Time.deltaTime.
 */
using UnityEngine;
/// <summary>
/// 移动补间，目标物体以一定速度从当前位置移动至指定位置。
/// </summary>
public class MoveTween : MonoBehaviour
{
    Transform myTransform = null;
    bool isMoving = false;
    float moveTime = 0;
    Vector3 velocity;
    SWP_TimedGameObject timedObject = null;

    public static void moveTo(GameObject pMoveGO, Vector3 pPosition, float pMoveTime, GameObject pTimeSource = null)
    {
        MoveTween tMove = pMoveGO.GetComponent<MoveTween>();
        if (tMove == null)
        {
            tMove = pMoveGO.AddComponent<MoveTween>();
        }

        tMove.startMoving(pPosition, pMoveTime, pTimeSource);
    }

    public static void clearMove(GameObject pMoveGO)
    {
        MoveTween tMove = pMoveGO.GetComponent<MoveTween>();
        if (tMove != null)
        {
            tMove.stopMoving();
            DestroyImmediate(tMove);
        }
    }

    void Update()
    {
        if (myTransform == null)
        {
            return;
        }

        if (isMoving)
        {
            // The timed object's own delta lets the move follow that object's time scale instead
            // of global frame time.
            float deltaTime = timedObject == null ? Time.deltaTime : ((SWP_InternalTimedGameObject)timedObject).TimedDeltaTime();
            moveTime -= deltaTime;
            myTransform.Translate(velocity * deltaTime, Space.World);
            if (moveTime <= 0)
            {
                isMoving = false;
                Destroy(this);
            }
        }

    }

    public void startMoving(Vector3 pPosition, float pMoveTime, GameObject pTimeSource = null)
    {
        myTransform = transform;
        Vector3 direct = pPosition - myTransform.position;
        float distance = direct.magnitude;
        if (distance < 0.0001f) //距离过近，直接销毁自己
        {
            Destroy(this);
            return;
        }

        // Example: a target 10 units away with pMoveTime 2 gives speed 5, so each second moves 5
        // units along the unit direction.
        float speed = distance / pMoveTime;
        moveTime = pMoveTime;
        velocity = direct.normalized * speed;
        timedObject = pTimeSource == null ? GetComponent<SWP_TimedGameObject>() : pTimeSource.GetComponent<SWP_TimedGameObject>();
        isMoving = true;
    }

    public void stopMoving()
    {
        isMoving = false;
    }
}
