using UnityEngine;

/// <summary>
/// A skill's bullet. It flies at a fixed speed to a point, or after a target transform, raises
/// finishTracingEvent on arrival and then destroys itself. With isBezier it flies an arc instead,
/// moved by iTween, which is why BulletEntity registers it with SkillManager as an iTween object.
/// </summary>
public class Tracer : MonoBehaviour
{
    public bool isBezier = false;

    /// <summary>
    /// Height of the arc's top above the middle of the flight, as a share of the flight distance.
    /// </summary>
    public float bezierHeight = 0.3f;

    public event EventWithNoArgs finishTracingEvent;

    private Transform targetTransform;
    private Vector3 targetPosition;
    private float speed;
    private bool isTracing = false;
    private SWP_InternalTimedGameObject timedObject;

    /// <summary>
    /// Follows the target while it exists; if it is destroyed on the way, the bullet ends at the
    /// target's last position.
    /// </summary>
    public void startTracing(Transform pTarget, float pSpeed)
    {
        targetTransform = pTarget;
        beginTracing(pTarget.position, pSpeed);
    }

    public void startTracing(Vector3 pPosition, float pSpeed)
    {
        targetTransform = null;
        beginTracing(pPosition, pSpeed);
    }

    private void beginTracing(Vector3 pPosition, float pSpeed)
    {
        targetPosition = pPosition;
        speed = pSpeed;
        isTracing = true;
        // The timed component comes from SkillManager.addControlledObject, so pauses and time
        // scaling of the skill group also hold the bullet.
        timedObject = GetComponent<SWP_InternalTimedGameObject>();

        if (isBezier)
        {
            // The arc is flown in the same time as the straight line, e.g. 10 units at speed 20
            // take half a second.
            Vector3 start = transform.position;
            float distance = Vector3.Distance(start, targetPosition);
            Vector3 top = (start + targetPosition) * 0.5f + Vector3.up * (distance * bezierHeight);
            Bezier curve = new Bezier(start, top - start, top - targetPosition, targetPosition);
            Vector3[] points = new Vector3[10];
            for (int i = 1; i <= 10; i++)
            {
                points[i - 1] = curve.GetPointAtTime(0.1f * i);
            }
            iTween.MoveTo(gameObject, iTween.Hash("path", points, "orienttopath", true,
                "time", speed > 0 ? distance / speed : 0f, "easetype", iTween.EaseType.linear, "oncomplete", "finishTracing"));
        }
    }

    private void Update()
    {
        if (!isTracing || isBezier)
        {
            return;
        }
        if (targetTransform != null)
        {
            targetPosition = targetTransform.position;
        }
        float deltaTime = timedObject == null ? Time.deltaTime : timedObject.TimedDeltaTime();
        // A speed of zero or less arrives at once.
        if (speed <= 0)
        {
            transform.position = targetPosition;
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * deltaTime);
        }
        if ((transform.position - targetPosition).sqrMagnitude < 0.0001f)
        {
            finishTracing();
        }
        else
        {
            transform.LookAt(targetPosition);
        }
    }

    private void finishTracing()
    {
        if (!isTracing)
        {
            return;
        }
        isTracing = false;
        if (finishTracingEvent != null)
        {
            finishTracingEvent();
        }
        Destroy(gameObject);
    }
}
