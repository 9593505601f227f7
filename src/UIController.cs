/*
 * Runs the in-game HUD: the score and coin labels, a runner icon tracking progress toward the high
 * score, five health slots, cooldown and magnet sliders, and the pause, exit and game-over panels.
 * Other code reaches it through the static init set in Start, and it shares state through
 * GameProperty.init and MainCharacter.init. Timed effects are coroutines that fill or drain a
 * slider each frame with Mathf.Lerp, then clear a flag or call back into the character.
 */
using UnityEngine;
using System.Collections;

public class UIController : MonoBehaviour {
	
	public static UIController init;
	public TweenAlpha gamePanel;
	public TweenPosition gameOverPanel;
	public TweenPosition pausePanel;
	public TweenPosition shopPanel;
	public Transform exitPanel;
	public GameObject [] health;
	
	public UISlider btnFire;
	public UISlider btnMagnet;
	public UILabel txtScore;
	public UILabel txtCoin;
	public UILabel txtGOCoin;
	public UILabel txtTotalCoin;
	public UILabel txtGOHighScore;
	public UILabel txtGOScore;
	
	public UISlider usHealth;//Health Regen.
	public Transform runner;
	public TweenScale champoin;
	public GameObject txtAwesome;
	private bool isRegening = false;
	
	private float runnerOffset;
	private float highScore;
	private Vector3 getRunnerDefaultPos;
	private float moveDistance=200;
	private bool isHighScore=false;
	private bool isExit =false;
	public bool isMute=false;
	
	void Start() {
		init = this;
		getRunnerDefaultPos = runner.localPosition;		
		// The record is cached once here, so SetScore measures progress against the record as it
		// stood when the scene started.
		highScore = GameProperty.init.highScore;
	}
	
	void Update(){
		// Escape toggles the exit panel, and isExit keeps one press from both opening and closing
		// it; opening also pauses the character's invokes and sets the shared pause flag.
		if(Input.GetKeyDown(KeyCode.Escape)&&!isExit){
			MainCharacter.init.PauseInvoke();
			exitPanel.localPosition = new Vector3(0,0,0);
			isExit = true;
			GameProperty.init.isPause = true;
		}
		else if(Input.GetKeyDown(KeyCode.Escape)&&isExit){
			OnResume();
		}
	}
	public void OnResume(){
		MainCharacter.init.ResumeInvoke();
		exitPanel.localPosition = new Vector3(1500,0,0);
		isExit = false;
		GameProperty.init.isPause = false;
	}
	
	public void SetScore(float score){
		txtScore.text = ""+score;
		// Example: score 150 against record 300 gives progress 0.5, moving the runner 100 units right.
		// Past 1 the icon stops and the champion tween starts once.
		float progress = (score/highScore);
		// With a cached record of zero, a positive score gives infinity and a zero score gives
		// NaN; both fail this test and go to the champion branch.
		if(progress<=1){
			runnerOffset = moveDistance*progress;
			Vector3 runnerPos = getRunnerDefaultPos;
			runnerPos.x+=runnerOffset;
			runner.localPosition = runnerPos;
		}else{
			if(!isHighScore){
				isHighScore=true;
				champoin.enabled = true;
			}
		}
	}
	
	
	public void Play(Transform tran){
		//Hide Menu Page.
		this.DismissPanel(tran.parent.name);
	}
	
	public void TweenPositionPanel(string dismissPanel,string bringInPanel){
		this.DismissPanel(dismissPanel);
		this.BringInPanel(bringInPanel);
	}
	
	/// <summary>
	/// Panels leave to the right (x 0 to 1500) and enter from the left (x -1500 to 0).
	/// </summary>
	private void DismissPanel(string name){
		TweenPosition tp = this.GetTweenPositionComponent(name);
		tp.enabled=true;
		tp.from = new Vector3(0,0,0);
		tp.to = new Vector3(1500,0,0);
		tp.ResetToBeginning();
	}
	
	private void BringInPanel(string name){
		TweenPosition tp = this.GetTweenPositionComponent(name);
		tp.enabled=true;
		tp.from = new Vector3(-1500,0,0);
		tp.to = new Vector3(0,0,0);
		tp.ResetToBeginning();
	}
	
	/// <summary>
	/// Only these three names resolve and any other returns null, so callers, including Play
	/// through the parent's name, must pass one of them.
	/// </summary>
	private TweenPosition GetTweenPositionComponent(string name){
		TweenPosition tp = null;
		if(name=="gameOverPanel"){
			tp = gameOverPanel.GetComponent<TweenPosition>();
		}
		else if(name=="pausePanel"){
			tp = pausePanel.GetComponent<TweenPosition>();
		}
		else if(name=="shopPanel"){
			tp = shopPanel.GetComponent<TweenPosition>();
		}
		return tp;
	}
	
	public void FadeOutMainButton(){		
		TweenAlpha tp = gamePanel.GetComponent<TweenAlpha>();
		tp.enabled=true;
		tp.from = 1f;
		tp.to = 0f;
		tp.ResetToBeginning();
	}
	public void FadeInMainButton(){		
		TweenAlpha tp = gamePanel.GetComponent<TweenAlpha>();
		tp.enabled=true;
		tp.from = 0f;
		tp.to = 1f;
		tp.ResetToBeginning();
	}
	
	public void GameOver(){
		BringInPanel("gameOverPanel");
		FadeOutMainButton();
		//Score
		txtGOScore.text = ""+GameProperty.init.score;
		// Subtracting the run's coins from the shared total gives the starting figure: a total of
		// 120 with 20 collected first shows 100 and 20.
		int totalCoin = GameProperty.init.totalCoin - GameProperty.init.coin;
		//HighScore
		txtGOHighScore.text =""+GameProperty.init.highScore;
		StartCoroutine(ieCoinAnimate(totalCoin,GameProperty.init.coin));
	}
	
	IEnumerator ieCoinAnimate(int totalCoin,int coin){
		txtTotalCoin.text = ""+totalCoin;
		//Coin In Game.
		txtGOCoin.text = ""+coin;
		yield return new WaitForSeconds(1.5f);
		txtTotalCoin.GetComponent<TweenScale>().enabled = true;
		// After a 1.5 second wait, one coin moves per frame, so that example ends at 120 and 0
		// after 20 frames, with the scale tween running meanwhile.
		while(coin>0){
			totalCoin++;
			coin--;
			//TotalCoin
			txtTotalCoin.text = ""+totalCoin;
			//Coin In Game.
			txtGOCoin.text = ""+coin;
			yield return null;
		}
		txtTotalCoin.GetComponent<TweenScale>().enabled = false;
	}
	
	public void BringInPause(){
		TweenPosition tp = GetTweenPositionComponent("pausePanel");
		tp.enabled=true;
		tp.from = new Vector3(0,1500,0);
		tp.to = new Vector3(0,0,0);
		tp.ResetToBeginning();
	}
	
	public void DismissPause(){
		TweenPosition tp = GetTweenPositionComponent("pausePanel");
		tp.enabled=true;
		tp.from = new Vector3(0,0,0);
		tp.to = new Vector3(0,1500,0);
		tp.ResetToBeginning();
	}
	
	
	public void setHealth(int hp){
		hp--;
		// hp becomes the last visible index, and the loop covers slots 0 to 4, so health needs at
		// least five entries: hp 3 shows slots 0 to 2, and hp 0 hides them all.
		for(int i=4;i>=0;i--){
			if(i>hp)
				health[i].SetActive(false);
			else
				health[i].SetActive(true);
		}
	}
	
	
	public void SetCoin(int amount){
		txtCoin.text = ""+amount;
	}
	
	public void FireCoolDown(){
		btnFire.value = 0f;
		GameProperty.init.isFireCoolDown = true;
		StartCoroutine(ieFireCoolDown(GameProperty.init.fireCoolDown));
	}
	
	
	IEnumerator ieFireCoolDown(float time){
		float _timeStartedLerping = Time.time;
		// Mathf.Lerp clamps its fraction to 0..1, so the slider reaches exactly 1 once the
		// cooldown time has passed, which ends the loop and clears the flag.
		while (this.btnFire.value < 1) {	
			float timeSinceStarted = Time.time - _timeStartedLerping;
			float percentageComplete = timeSinceStarted / time;
			btnFire.value = Mathf.Lerp(0f,1f, percentageComplete);
			yield return null;
		}
		GameProperty.init.isFireCoolDown = false;
	}
	
	//Health Regen.
	public void RegenHealth(){
		if(GameProperty.init.levelHealthRegen>0){
			usHealth.transform.position = health[GameProperty.init.health].transform.position;
			// The coroutine is started by name so StopRegen can stop it by name, and isRegening
			// blocks a second parallel loop.
			if(!isRegening){
				isRegening = true;
				StartCoroutine("ieRegen");
			}
		}
	}
	
	IEnumerator ieRegen(){
		usHealth.gameObject.SetActive(true);
		float time = GameProperty.init.regenTime;
		while(isRegening){
			usHealth.value = 0;
			usHealth.transform.position = health[GameProperty.init.health].transform.position;
			float _timeStartedLerping = Time.time;
			while (this.usHealth.value < 1) {	
				float timeSinceStarted = Time.time - _timeStartedLerping;
				float percentageComplete = timeSinceStarted / time;
				usHealth.value = Mathf.Lerp(0f,1f, percentageComplete);
				yield return null;
			}
			// Each full fill over regenTime seconds adds one health, and the loop ends once health
			// reaches 5.
			GameProperty.init.health++;
			UIController.init.setHealth(GameProperty.init.health);
			if(GameProperty.init.health>=5){
				isRegening=false;
			}
			yield return null;
		}
		usHealth.gameObject.SetActive(false);
	}
	
	public void StopRegen(){
		StopCoroutine("ieRegen");
	}
	
	//Magnet.
	public void Magnet(){
		btnMagnet.value = 1f;
		// Stopping the running drain first lets a new pickup restart the full duration, and the
		// stopped run never reaches OnDisableMagnet.
		StopCoroutine("ieMagnet");
		StartCoroutine("ieMagnet", GameProperty.init.magnetDuration);
	}
	IEnumerator ieMagnet(float time){
		float _timeStartedLerping = Time.time;
		while (this.btnMagnet.value >0) {	
			float timeSinceStarted = Time.time - _timeStartedLerping;
			float percentageComplete = timeSinceStarted / time;
			btnMagnet.value = Mathf.Lerp(1f,0f, percentageComplete);
			yield return null;
		}
		MainCharacter.init.OnDisableMagnet();
	}
	
}
