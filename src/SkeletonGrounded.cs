using UnityEngine;

public class SkeletonGrounded : EnemyParent {

	Animator anim;
	bool isPlay;

	// Use this for initialization
	void Start () {
		health = 2;
		damage = 1;
		isTriggerOnce = true;
		// Starts its animation only when the hero is within 7.5 units.
		triggerDistance = 7.5f;
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!StartAction()) { return; }
		if(!isPlay) {
			anim.SetTrigger("IsPlay");
			isPlay = true;
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		OnTriggerBullet(col);
	}
}
