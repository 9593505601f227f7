/*
 * Pulls a coin toward the player after its first contact with the magnet's trigger. Each frame it
 * moves 5% of the remaining gap, and the pull stops once the coin falls more than 1 unit behind
 * the player.
 */
using UnityEngine;
using System.Collections;

public class CoinMagnet : MonoBehaviour {

	private bool isTriggerOnce;

	void OnTriggerEnter2D(Collider2D col) {
		if(col.transform.tag == "magnet" && !isTriggerOnce) {
			StartCoroutine(ieSmoothTo());
			isTriggerOnce = true;
		}
	}

	IEnumerator ieSmoothTo() {
		while(gameObject.activeSelf) {
			if(transform.position.x < MainCharacter.init.GetPosition().x - 1.0f) {
				yield break;
			}
			float posX = Mathf.Lerp(transform.position.x, MainCharacter.init.GetPosition().x, 0.05f);
			float posY = Mathf.Lerp(transform.position.y, MainCharacter.init.GetPosition().y, 0.05f);
			transform.position = new Vector3(posX, posY, 0);
			yield return null;
		}
	}
}
