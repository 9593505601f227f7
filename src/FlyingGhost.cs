/*
 * Enemy with 4 health that, once active, flies right for three seconds and then flies left. While
 * it is less than 10 units ahead of the player, it also sinks.
 */
using UnityEngine;

public class FlyingGhost : EnemyParent {

	bool isFollow;
	float followDistance = 10;
	bool isInvokeOnce;

	void Start() {
		isTriggerOnce = true;
		triggerDistance = 15;
		health = 4;
		speed = 2;
		damage = 1;
		isFollow = true;
	}

	void AssignIsFollow() {
		isFollow = false;
	}

	void Update() {
		if(!StartAction()) { return; }

		// Schedules the three-second timer only on the first active frame, so the timer starts
		// when the player comes within 15 units.
		if(!isInvokeOnce) {
			isInvokeOnce = true;
			Invoke("AssignIsFollow",3.0f);
		}

		if(isFollow) {
			transform.Translate(Vector2.right * speed * Time.deltaTime);
		}
		else {
			transform.Translate(-Vector2.right * speed * Time.deltaTime);
			if(MainCharacter.init.GetPosition().x + followDistance > transform.position.x) {
				transform.Translate(-Vector2.up * speed * Time.deltaTime);
			}
		}
	}
	void OnTriggerEnter2D(Collider2D col) {
		OnTriggerBullet(col);
	}
}
