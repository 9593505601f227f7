// Stand-in for NGUI's tweens: while enabled, each Update moves from `from` to `to` over `duration`
// seconds of game time, then the tween disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1;
	float elapsed;

	/// <summary>
	/// Starts the tween over, at `from`.
	/// </summary>
	public void ResetToBeginning() {
		elapsed = 0;
		Sample(0);
	}

	void Update() {
		elapsed += Time.deltaTime;
		float factor = Mathf.Lerp(0, 1, elapsed / duration);
		Sample(factor);
		if(factor >= 1) {
			enabled = false;
		}
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from, to;

	protected override void Sample(float factor) {
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener {
	public Vector3 from = new Vector3(1, 1, 1), to = new Vector3(1, 1, 1);

	protected override void Sample(float factor) {
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class TweenAlpha : UITweener {
	public float from = 1, to = 1;
	public float value = 1;

	protected override void Sample(float factor) {
		value = Mathf.Lerp(from, to, factor);
	}
}
