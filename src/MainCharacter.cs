/*
 * Drives the runner. FixedUpdate pushes it right at runningSpeed, and Invoke timers raise speed
 * and score. A jump, from the up key or BtnJump, starts a coroutine that sets vertical velocity
 * every frame until Leg reports landing. Finger taps fire bullets under a cool-down, and triggers
 * collect coins or magnets or kill the runner. Pause cancels the timers, freezes gravity and stops
 * the jump coroutine, and resume restores them. Death comes from zero health, a Dead trigger or
 * being stuck.
 */
using UnityEngine;
using System.Collections;

public class MainCharacter : MonoBehaviour {

	public static MainCharacter init;

	private Animator am;

	private float fGravity = 35.0f;
	private float fJumpHeight = 16.0f;
	private float fWhileJumping;
	private bool isJumping;
	/// <summary>
	/// The initializer captures the GameProperty instance that is current when this component is
	/// constructed.
	/// </summary>
	private GameProperty gp = GameProperty.init;
	private int countDead;
	private bool isStartJumping;

	private float tempRunSpeed;
	private GameObject magnet;


	// Use this for initialization
	void Start () {
		init = this;
		am = GetComponent<Animator>();
		gp.health = 3;
		UIController.init.setHealth(gp.health);
		gp.runningSpeed = 250;
		// Speed rises by 1 every 2 seconds, so it goes from 250 to 400 after 150 ticks, about 300
		// seconds.
		InvokeRepeating("IncreaseSpeed", 2,2);
		IncreaseScore();

		magnet = transform.FindChild("Magnet").gameObject;
		magnet.SetActive(false);
	}

	public void IncreaseScore() {
		gp.score += 1;
		UIController.init.SetScore(gp.score);
		// Reschedules itself every 0.03 s, about 33 points per second, until PauseInvoke cancels
		// it.
		Invoke("IncreaseScore", 0.03f);
	}

	public void ResumeInvoke() {
		// If speed already reached 400, the next tick's 401 is rejected by runningSpeed and the
		// timer cancels itself again.
		InvokeRepeating("IncreaseSpeed", 1.8f, 1.8f);
		Invoke("IncreaseScore", 0.03f);
		GetComponent<Rigidbody2D>().gravityScale = 1;
		am.enabled = true;
		if(isJumping) {
			StartCoroutine("ieJump");
		}

	}

	public void PauseInvoke() {
		am.enabled = false;
		CancelInvoke("IncreaseScore");
		CancelInvoke("IncreaseSpeed");

		// Zeroing velocity and gravity holds the body where it was paused.
		rigidbody2D.velocity = new Vector2(0,0);
		GetComponent<Rigidbody2D>().gravityScale = 0;
		if(isJumping) {
			StopCoroutine("ieJump");
		}
	}

	void IncreaseSpeed() {
		gp.runningSpeed += 1;
		if(gp.runningSpeed >= 400) {
			CancelInvoke("IncreaseSpeed");
		}
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("up")) {
			Jump();
		}
	}

	void FixedUpdate() {
		if(gp.isDead || gp.isPause) { return; }

		// Checks the previous step's x velocity before it is overwritten. More than three
		// consecutive steps below 0.5, such as when blocked by an obstacle, end the run.
		FilterVelocity(rigidbody2D.velocity.x);

		am.SetFloat("jumping", rigidbody2D.velocity.y);
		Vector2 vel = rigidbody2D.velocity;
		// Horizontal speed is recomputed every physics step: 250 × 0.02 = 5 units per second with
		// a 0.02-second step.
		vel.x = gp.runningSpeed * Time.fixedDeltaTime;
		rigidbody2D.velocity = vel;
	}

	public void Jump() {
		if(isJumping || gp.isPause || gp.isDead) { return; }
		// For 0.1 s OnLegTrigger is ignored, so feet still touching the ground at takeoff don't
		// end the jump at once.
		isStartJumping = true;
		Invoke("AssignStartJumping",0.1f);
		isJumping = true;
		rigidbody2D.AddForce(transform.up * 150);
		fWhileJumping = fJumpHeight;
		StartCoroutine("ieJump");
		SoundCharacter.init.Jumping();
	}

	void AssignStartJumping() {
		isStartJumping = false;
	}

	IEnumerator ieJump() {
		while(isJumping) {
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, fWhileJumping);
			// Starting from 16: above 15 only the else branch subtracts, 35 per second. Between 4
			// and 15 both the first if and the else subtract, 70 per second. In (−1, 4] only 14
			// per second is lost, giving a slow apex. Once below −0.7 the last if adds another
			// pull, so the fall speeds up.
			if (fWhileJumping < 15 && fWhileJumping > 4) 
				fWhileJumping = fWhileJumping - (fGravity * Time.deltaTime);
			if (fWhileJumping <= 4 && fWhileJumping > -1)
				fWhileJumping = fWhileJumping - ((fGravity/2.5f) * Time.deltaTime);
			else
				fWhileJumping = fWhileJumping - (fGravity * Time.deltaTime);

			if (fWhileJumping < -0.7f) 
           			fWhileJumping = fWhileJumping- (fGravity * Time.deltaTime);
			yield return null;
		}
	}

	public void OnLegTrigger() {
		// Landing ends the jump loop and plays the landing sound, which then switches to the
		// running sound.
		if(!isStartJumping) {
			SoundCharacter.init.Landing();
			isJumping = false;
		}

	}

	void OnTriggerEnter2D(Collider2D col) {

		if(col.transform.tag == "coin") {
			//particle
			GameController.init.InstantSparkleEffect(col.transform.position);

			Destroy(col.gameObject);
			gp.coin += 1;
			UIController.init.SetCoin(gp.coin);
			SoundCharacter.init.Coin();
		}

		if(col.transform.tag == "Dead") {
			Dead();
		}

		if(col.transform.tag == "magnet") {
			magnet.SetActive(true);
			UIController.init.Magnet();
			Destroy(col.gameObject);
		}
	}

	void OnFingerDown(FingerDownEvent finger) {
		string btnname = string.Empty;
		if(finger.Selection != null) {
			btnname = finger.Selection.name;
		}
		// Taps on the pause and jump buttons also arrive here, so they are excluded to avoid
		// firing a shot.
		if(btnname == "BtnPause" || btnname == "BtnJump") { return; }
		if(gp.isPause || gp.isDead) { return; }
		if(!gp.isFireCoolDown) {
		BulletController.init.InstantBullet(FingerDownPos(finger.Position));
		UIController.init.FireCoolDown();
		am.SetTrigger("IsThrow");
		
		}
	}

	Vector2 FingerDownPos(Vector2 screen) {
		Ray ray = Camera.main.ScreenPointToRay(screen);	
		// Projects the screen point onto the z = 0 plane. For a camera at z −10 looking along +z,
		// the distance is 10.
		float distance = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(distance);
	}

	public Vector2 GetPosition() {
		return transform.position;
	}

	void Dead() {
		// The isDead guard makes repeated death triggers harmless. OnGameOver sets isDead, which
		// also stops FixedUpdate.
		if(!gp.isDead) {
			StopCoroutine("ieJump");
			GameController.init.OnGameOver();
			am.SetTrigger("IsDead");
			UIController.init.GameOver();
		}
	}

	public void GetHurt(int damage) {
		if(gp.isDead) { return; }
		gp.health -= damage;
		UIController.init.setHealth(gp.health);
		if(gp.health <= 0) {
			Dead();
		}
		else {
			am.SetTrigger("IsHurt");
			UIController.init.RegenHealth();
		}
	}

	void FilterVelocity(float velocityX) {
		if(velocityX < 0.5f){
			countDead++;
			if(countDead > 3) {
				Dead();
			}
		}
		else {
			countDead = 0;
		}
	}

	public void OnEnableMagnet() {
		magnet.SetActive(true);
	}

	public void OnDisableMagnet() {
		magnet.SetActive(false);
	}
}
