/*
 * Fires bullets at a world point. The controller turns to face the point, spawns a bullet, pushes
 * it along its forward axis and plays the gun sound. A coroutine then removes the bullet once it
 * passes 19 units right of the player.
 */
using UnityEngine;
using System.Collections;

public class BulletController : MonoBehaviour {

	public static BulletController init;
	public Transform bullet;

	// Use this for initialization
	void Start () {
		init = this;
	}

	public void InstantBullet(Vector3 pos) {
		transform.LookAt(pos);
		Transform tempBullet = Instantiate(bullet, transform.position, Quaternion.identity) as Transform;
		tempBullet.GetComponent<Rigidbody2D>().AddForce(transform.forward * 100);
		StartCoroutine(ieDestroyBullet(tempBullet));
		SoundCharacter.init.Gun();
	}

	IEnumerator ieDestroyBullet(Transform tran) {
		// Waits frame by frame; the bullet check stops the loop if the bullet was already
		// destroyed elsewhere, such as on an enemy hit.
		while(tran && tran.position.x < MainCharacter.init.GetPosition().x + 19.0f) {
			yield return null;
		}
		if(tran) {
			Destroy(tran.gameObject);
		}
	}
}
