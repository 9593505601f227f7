using UnityEngine;

public class LoadingScene : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// The high score starts at 1000 so the first runs have a target.
		if(GameProperty.init.highScore < 1000) {
			GameProperty.init.highScore = 1000;
		}
		// Drops the singleton so the next scene starts a fresh run with base values.
		GameProperty.init.ResetInit();		// reset init game property
		Application.LoadLevel("Main");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
