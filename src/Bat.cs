/*
 * Enemy that, once the player is within 20 units, moves by −right at speed 2 each frame while
 * bobbing around its starting height. Contacts go to the shared base hit handler.
 */
using UnityEngine;

public class Bat : EnemyParent {

	float getPosY;
	float movY;
	float posY = 2.0f;
	// Use this for initialization
	void Start () {
		isTriggerOnce = true;
		speed = 2.0f;
		getPosY = transform.position.y;
		movY = posY;
		damage = 1;
		triggerDistance = 20;
	}
	
	// Update is called once per frame
	void Update () {
		if(!StartAction()) { return; }
		// Switches the target offset once the bat drifts 0.45 above or below its start height. The
		// 1% per frame lerp toward start ± 2 never reaches that target, so this band is what
		// bounds the swing.
		if(transform.position.y > getPosY + 0.45f) {
				movY = -posY;
		}
		else if(transform.position.y < getPosY - 0.45f){
			movY = posY;
		}
		Vector3 pos = transform.position;
		pos.y = Mathf.Lerp(transform.position.y, getPosY + movY, 0.01f);
		transform.position = pos;

		transform.Translate(-transform.right * speed  * Time.deltaTime);
	}
	void OnTriggerEnter2D(Collider2D col) {
		OnTriggerBullet(col);
	}
}
