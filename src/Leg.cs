/*
 * Reports ground contact: touching an untagged or Obstacle collider tells MainCharacter that the
 * feet have landed.
 */
using UnityEngine;

public class Leg : MonoBehaviour {


	void OnTriggerEnter2D(Collider2D col) {
		if(col.tag == "Untagged" || col.tag == "Obstacle") {
			MainCharacter.init.OnLegTrigger();
		}
	} 
}
