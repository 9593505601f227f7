/*
 * Runs the level. On start it applies the purchased fire and cool-down levels to the shared
 * GameProperty and builds three reusable lamps that it places ahead of the player. It also
 * schedules magnet pickups at random intervals and spawns smoke and sparkle effects that are
 * destroyed after 0.4 s. On game over it shows an ad, marks death, silences the character sound,
 * records a new high score and banks the run's coins.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {

	public static GameController init;

	public Transform lamp;
	private Transform[] lamps;
	private int index = 0;

	public Transform smokeEffect;
	public Transform character;
	public Transform sparkleEffect;
	public Transform magnetItem;

	// Use this for initialization
	void Start () {
		UIController.init.RegenHealth();
		lamps = new Transform[3];

		// Adds to whatever the current instance holds. After LoadingScene's reset the base damage
		// is 1, so fire level 2 gives 3, and cool-down level 3 gives 1 − 3 × 0.12 = 0.64 s.
		GameProperty.init.bulletDamage +=  GameProperty.init.levelFire;
		GameProperty.init.fireCoolDown -=  GameProperty.init.levelCoolDown * 12.0f / 100.0f;
		init = this;
		for(int i = 0;i < 3; i++) {
			lamps[i] = Instantiate(lamp) as Transform;
			lamps[i].gameObject.SetActive(false);
		}
		
		CreateLamp();
		
		// Integer overload with an exclusive maximum: the first magnet comes after 15 to 29 whole
		// seconds.
		float delay = Random.Range(15,30);
		Invoke("RadomMagnet",delay);
	}

	void RadomMagnet() {
		float nextDelay = Random.Range(40,70);
		
		Vector3 pos  = MainCharacter.init.GetPosition();
		pos.x += 25.0f;
		pos.y = 0.5f;
		Instantiate(magnetItem, pos, Quaternion.identity);
		
		Invoke("RadomMagnet",nextDelay);
	}
	
	void CreateLamp() {
		// Lamps rotate through slots 0, 1 and 2, so each new placement reuses the oldest lamp. The
		// next one follows 5 to 9 whole seconds later.
		lamps[index].position = new Vector3(MainCharacter.init.GetPosition().x + 20.0f ,0,0);
		lamps[index].gameObject.SetActive(true);
		index++;
		if(index > 2) {
			index = 0;
		}
		float delay = Random.Range(5,10);
		Invoke("CreateLamp", delay);
	}

	public void InstantSmokeEffect(Vector3 pos) {
		Transform temp = Instantiate(smokeEffect, pos, Quaternion.identity) as Transform;
		StartCoroutine(DestroyEffect(temp.gameObject));
	}

	IEnumerator DestroyEffect(GameObject go) {
		yield return new WaitForSeconds(0.4f);
		Destroy(go);
	}

	public void InstantSparkleEffect(Vector3 pos) {
		Transform temp = Instantiate(sparkleEffect,  pos, Quaternion.identity) as Transform;
		StartCoroutine(DestroyEffect(temp.gameObject));
	}

	public void OnGameOver() {
		AdmobCaller.init.DisplayInsteritalAds();
		GameProperty.init.isDead = true;
		SoundCharacter.init.gameObject.SetActive(false);
		// highScore and totalCoin are stored in PlayerPrefs, so these writes persist beyond the
		// run.
		if(GameProperty.init.highScore < GameProperty.init.score) {
			GameProperty.init.highScore = GameProperty.init.score;
			Invoke("EnableAwesome", 1.5f);
		}
		GameProperty.init.totalCoin += GameProperty.init.coin;
		Shop.init.txtTotalCoin.text = string.Empty + GameProperty.init.totalCoin;
	}

	void EnableAwesome() {
		UIController.init.txtAwesome.SetActive(true);
	}

}
