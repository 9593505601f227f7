/*
 * Base for enemies: subclasses set these stats in Start, gate their movement on StartAction, and
 * pass trigger hits to OnTriggerBullet. A bullet subtracts the current bullet damage, is destroyed
 * and greys the sprite for 0.2 s. At 0 health the enemy spawns smoke, deactivates and adds 15
 * score. Player contact deals damage only once, because isTriggerOnce is then cleared.
 */
using UnityEngine;
using System.Collections;

public class EnemyParent : MonoBehaviour {

	protected int health;
	protected int damage;
	protected float speed;
	protected float triggerDistance;
	protected bool isTriggerOnce;
	
	protected void OnTriggerBullet(Collider2D col) {
		if(col.tag == "bullet") {
			health -= GameProperty.init.bulletDamage;

			Destroy(col.gameObject);
			StartCoroutine(ieGetHurtColor());    // GET HURT DELTA COLOR

			if(health <= 0) {

				InstantEffect();

				gameObject.SetActive(false);
				GameProperty.init.score += 15;
			}

		}
		if(col.tag == "Player" && isTriggerOnce) {
			MainCharacter.init.GetHurt(damage);
			isTriggerOnce = false;
		}
	}

	void InstantEffect() {
		GameController.init.InstantSmokeEffect(transform.position);
	}

	protected bool StartAction() {
		if(GameProperty.init.isPause) { return false; }
		// Active once the player is close enough, and never while paused. For example, an enemy at
		// x 50 with distance 20 acts when the player's x passes 30.
		if(transform.position.x - triggerDistance < MainCharacter.init.GetPosition().x) {
			return true;
		}
		return false;
	}

	IEnumerator ieGetHurtColor() {
		GetComponent<SpriteRenderer>().color = new Color(0.5f,0.5f, 0.5f , 1);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1,1,1, 1);
	}
}
