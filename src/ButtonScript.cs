/*
 * Dispatches UI button events by GameObject name: Invoke with zero delay calls the handler whose
 * name matches the object, so each button must be named exactly after a handler here. BtnJump
 * reacts on press so the jump starts at touch-down; every other button reacts on click. Handlers
 * change scenes, pause or resume the UI, shared state and character together, forward shop
 * upgrades, or toggle sound.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {

	void OnClick() {
		if(name != "BtnJump") {
			Invoke(name, 0);
		}
	}

	void OnPress() {
		if(name == "BtnJump") {
			Invoke(name, 0);
		}
	}

	void BtnPlay() {
		Application.LoadLevel("Loading");
	}

	void BtnRestart() {
		Application.LoadLevel("Loading");
	}

	void BtnHome() {
		Application.LoadLevel("Menu");
	}

	void BtnResume() {
		UIController.init.FadeInMainButton();
		UIController.init.DismissPause();
		// Enemies and the character read this shared flag to freeze their per-frame logic.
		GameProperty.init.isPause = false;
		MainCharacter.init.ResumeInvoke();
	}

	void BtnPause() {
		UIController.init.FadeOutMainButton();
		UIController.init.BringInPause();
		GameProperty.init.isPause = true;
		MainCharacter.init.PauseInvoke();
		SoundCharacter.init.StopRunning();
	}



	void BtnShop() {
		UIController.init.TweenPositionPanel("gameOverPanel", "shopPanel");
	}


	void BtnJump() {
		MainCharacter.init.Jump();
	}

	void BtnYes() {
		Application.Quit();
	}

	void BtnResumeExit() {
		UIController.init.OnResume();
	}

	void BtnFireDamage() {
		Shop.init.UpgradeDamage();
	}

	void BtnFireCoolDown() {
		Shop.init.UpgradeCoolDown();
	}

	void BtnMagnet() {
		Shop.init.UpgradeMagnet();
	}

	void BtnHealthRegen() {
		Shop.init.UpgradeRegen();
	}

	void BtnSound() {
		// The mute state lives on UIController. The first child's sprite swaps to match, and the
		// global listener volume switches between 0 and 1.
		if(UIController.init.isMute) {
			transform.GetChild(0).GetComponent<UISprite>().spriteName = "BtnSound";
			UIController.init.isMute = false;
			AudioListener.volume = 1;
		}
		else {
			AudioListener.volume = 0;
			transform.GetChild(0).GetComponent<UISprite>().spriteName = "BtnSoundOff";
			UIController.init.isMute = true;
		}
	}
}
