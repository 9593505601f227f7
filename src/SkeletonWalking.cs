/*
 * Enemy with 3 health that, once the player is within 20 units, moves by −right at speed 3 each
 * frame.
 */
using UnityEngine;

public class SkeletonWalking : EnemyParent {

	void Start() {
		health = 3;
		damage = 1;
		speed = 3.0f;
		triggerDistance = 20;
		isTriggerOnce = true;
	}

	void Update () {
		if(!StartAction()) { return; }
		transform.Translate(-transform.right * speed  * Time.deltaTime);
	}
	void OnTriggerEnter2D(Collider2D col) {
		OnTriggerBullet(col);
	}
}
