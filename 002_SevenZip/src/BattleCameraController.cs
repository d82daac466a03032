/*
 * Drives a battle camera rig built from nested transforms. While following is on, Update eases the
 * movement transform's x and z toward the hero manager's focus transform and holds its height at
 * 1.5. Drag gestures turn the rotate transform about Y. Pinch gestures move the push transform
 * along local Z and tilt the push-rotate transform together, saving both values to PlayerPrefs.
 * Start restores the saved values before any gesture applies deltas on top of them.
 */
using UnityEngine;

public class BattleCameraController : MonoBehaviour {
	public Transform movementTrans;
	public Transform rotateTrans;
	public Transform pushRotateTrans;
	public Transform pushTrans;
	public bool limitRotateY = true;
	public float currentRotattionY = 0.0f;
	public float minRotate = 0.0f;
	public float maxRotate = 0.0f;
	private float smoothTime = 0.3F;
	public float currentPushRotateX = 0.0f;
	public float minPushRotate = 0.0f;
	public float maxPushRotate = 0.0f;
	public float currentPushZ = 0.0f;
	public float minPush = 0.0f;
	public float maxPush = 0.0f;
	public Animation shakeCam;

	private bool isFollowing = false;
	private Transform followTrans = null;
	private float velocityX = 0.0f;
	private float currentX;
	private float velocityZ = 0.0f;
	private float currentZ;
	private float rotateDelta = 0.0f;
	private float pushDelta = 0.0f;
	private float pushRotateDelta = 0.0f;

	private void OnEnable()
	{
		// Handlers are added here and removed in OnDisable, so a disabled camera ignores gestures.
		FingerGestures.OnDragMove += moveCam;
		FingerGestures.OnPinchMove += pinchCam;
	}

	private void OnDisable()
	{
		FingerGestures.OnDragMove -= moveCam;
		FingerGestures.OnPinchMove -= pinchCam;
	}

	public void enableFollow(bool pIsFollowing)
	{
		isFollowing = pIsFollowing;
	}

	public void shake()
	{
		shakeCam.Play ();
	}

	// Use this for initialization
	private void Start () {
		// Start subtracts the saved value's offset from the default (29 tilt, -12.5 push) from
		// both clamp bounds, which keeps the absolute limits fixed. Example: saved push -10 gives
		// offset 2.5 and a minPush of -5 becomes -7.5, so the lowest push is -10 + -7.5 = -17.5 =
		// -12.5 + -5.
		currentPushRotateX = PlayerPrefs.GetFloat (PlayerPrefType.BattleCam_HeightX.ToString (), 29.0f);
		float offsetX = currentPushRotateX - 29.0f;
		minPushRotate -= offsetX;
		maxPushRotate -= offsetX;
		pushRotateTrans.localRotation = Quaternion.Euler(currentPushRotateX, 0.0f, 0.0f);

		currentPushZ = PlayerPrefs.GetFloat(PlayerPrefType.BattleCam_PushZ.ToString(), -12.5f);
		float offsetZ = currentPushZ - (-12.5f);
		minPush -= offsetZ;
		maxPush -= offsetZ;
		pushTrans.localPosition = new Vector3 (0.0f, 0.0f, currentPushZ);
	}
	
	// Update is called once per frame
	private void Update () {
		if(isFollowing == false)
		{
			return;
		}

		// If the focus later returns null, the last followed transform is kept.
		if(Singleton<HeroManager>.Instance.getFocusTransform() != null)
		{
			followTrans = Singleton<HeroManager>.Instance.getFocusTransform();
		}
		if(followTrans == null || movementTrans == null)
		{
			return;
		}
		
		// The velocity fields carry over between frames, as SmoothDamp needs.
		currentX = Mathf.SmoothDamp (movementTrans.position.x, followTrans.position.x, ref velocityX, smoothTime);
		currentZ = Mathf.SmoothDamp (movementTrans.position.z, followTrans.position.z, ref velocityZ, smoothTime);
		movementTrans.position = new Vector3 (currentX, 1.5f, currentZ);
	}

	private void moveCam(Vector2 pFingerPos, Vector2 pDelta)
	{
		// Drag x is scaled by 0.1 and accumulated. With limitRotateY off the angle is unbounded.
		rotateDelta += pDelta.x * 0.1f;
		if(true == limitRotateY)
		{
			if(rotateDelta <= minRotate)
			{
				rotateDelta = minRotate;
			}
			else if(rotateDelta >= maxRotate)
			{
				rotateDelta = maxRotate;
			}
		}
		
		// Only Y is replaced; the existing X and Z Euler angles are kept.
		rotateTrans.localRotation = Quaternion.Euler(rotateTrans.localRotation.eulerAngles.x, currentRotattionY + rotateDelta, rotateTrans.localRotation.eulerAngles.z);
	}
	
	private void pinchCam(Vector2 pFingerPos1, Vector2 pFingerPos2, float pDelta)
	{
		// Pinch delta is scaled by 0.01 and accumulated, then clamped to the shifted push range.
		pushDelta += pDelta * 0.01f;
		if(pushDelta <= minPush)
		{
			pushDelta = minPush;
		}
		else if(pushDelta >= maxPush)
		{
			pushDelta = maxPush;
		}
		float destPushZ = currentPushZ + pushDelta;
		// Saved on every pinch event so Start can restore it.
		PlayerPrefs.SetFloat (PlayerPrefType.BattleCam_PushZ.ToString (), destPushZ);
		pushTrans.localPosition = new Vector3 (pushTrans.localPosition.x, pushTrans.localPosition.y, destPushZ);

		// The ratio maps the push range onto the tilt range, and the tilt moves opposite to the
		// push. Example: push range 10 and tilt range 20 give a ratio of 2, so a pinch delta of
		// 100 moves push by +1 and tilt by -2.
		float rotateRatio = (maxPushRotate - minPushRotate) / (maxPush - minPush);
		pushRotateDelta -= pDelta * 0.01f * rotateRatio;
		if(pushRotateDelta <= minPushRotate)
		{
			pushRotateDelta = minPushRotate;
		}
		else if(pushRotateDelta >= maxPushRotate)
		{
			pushRotateDelta = maxPushRotate;
		}
		float destPushX = currentPushRotateX + pushRotateDelta;
		PlayerPrefs.SetFloat (PlayerPrefType.BattleCam_HeightX.ToString (), destPushX);
		pushRotateTrans.localRotation = Quaternion.Euler (destPushX, 0.0f, 0.0f);
	}
}
