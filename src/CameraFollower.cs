using UnityEngine;

/// <summary>
/// Keeps the camera at its starting horizontal offset from the target; only x follows, y and z stay
/// fixed.
/// </summary>
public class CameraFollower : MonoBehaviour {

	public Transform followTarget;

	private Vector3 movingPos;
	private float distanceX;

	// Use this for initialization
	void Start () {
		movingPos = transform.position;
		distanceX = movingPos.x - followTarget.position.x;
	}
	
	// Update is called once per frame
	void Update () {
		float neededPosX = followTarget.position.x + distanceX;
		// A lerp factor of 1 returns neededPosX exactly, so the camera snaps with no smoothing.
		movingPos.x = Mathf.Lerp(transform.position.x, neededPosX, 1);
		transform.position = movingPos;
	}
}
