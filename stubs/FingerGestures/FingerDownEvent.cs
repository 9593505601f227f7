// Stand-in for FingerGestures' finger-down event, sent as the message OnFingerDown: where the finger
// went down on the screen, and the object it touched (null when none).
using UnityEngine;

public class FingerDownEvent {
	public Vector2 Position;
	public GameObject Selection;
}
