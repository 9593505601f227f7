/*
 * Routes clicks from main-menu buttons to handlers chosen by the clicked object's own name, so
 * each button's GameObject must be named exactly like one of the Btn methods. Navigation handlers
 * slide panels sideways with position tweens. The other handlers hand off to the PanelExit and
 * Shop singletons, whose Start must already have set init.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {
	
	public TweenPosition mainMenuPanel;
	public TweenPosition shopPanel;
	public TweenPosition helpPanel;
	
	void OnClick(){
		// Invoke with a zero delay calls the method whose name equals this GameObject's name, so a
		// button named BtnShop runs BtnShop.
		this.Invoke(this.name, 0);
	}
	
	void BtnPlay(){
		Application.LoadLevel("Loading");
	}
	
	void BtnShop(){
		// Setting from and to and then calling ResetToBeginning restarts the tween: the shop
		// enters from x -1500 while the menu leaves to x 1500, and BtnHome plays the exact
		// reverse.
		TweenPosition tp = shopPanel.GetComponent<TweenPosition>();
		tp.enabled=true;
		tp.from = new Vector3(-1500,0,0);
		tp.to = new Vector3(0,0,0);
		tp.ResetToBeginning();
		tp = mainMenuPanel.GetComponent<TweenPosition>();
		tp.enabled=true;
		tp.from = new Vector3(0,0,0);
		tp.to = new Vector3(1500,0,0);
		tp.ResetToBeginning();
	}
	void BtnHome(){
		TweenPosition tp = shopPanel.GetComponent<TweenPosition>();
		tp.enabled=true;
		tp.from = new Vector3(0,0,0);
		tp.to = new Vector3(-1500,0,0);
		tp.ResetToBeginning();
		tp = mainMenuPanel.GetComponent<TweenPosition>();
		tp.enabled=true;
		tp.from = new Vector3(1500,0,0);
		tp.to = new Vector3(0,0,0);
		tp.ResetToBeginning();
	}
	
	void BtnYes(){
		PanelExit.init.OnYes();
	}
	void BtnResume(){
		PanelExit.init.OnResume();
	}
	void BtnFireDamage(){
		Shop.init.UpgradeDamage();
	}
	void BtnFireCoolDown(){
		Shop.init.UpgradeCoolDown();
	}
	void BtnMagnet(){
		Shop.init.UpgradeMagnet();
	}
	void BtnHealthRegen(){
		Shop.init.UpgradeRegen();
	}
	void BtnRate(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.sydevan.spookyrun");
	}
	void BtnHelp(){
		// Same slide as the shop, with the help panel entering from the left; BtnBackExit reverses
		// it.
		TweenPosition tp = helpPanel.GetComponent<TweenPosition>();
		tp.enabled=true;
		tp.from = new Vector3(-1500,0,0);
		tp.to = new Vector3(0,0,0);
		tp.ResetToBeginning();
		tp = mainMenuPanel.GetComponent<TweenPosition>();
		tp.enabled=true;
		tp.from = new Vector3(0,0,0);
		tp.to = new Vector3(1500,0,0);
		tp.ResetToBeginning();
	}
	void BtnBackExit(){
		TweenPosition tp = helpPanel.GetComponent<TweenPosition>();
		tp.enabled=true;
		tp.from = new Vector3(0,0,0);
		tp.to = new Vector3(-1500,0,0);
		tp.ResetToBeginning();
		tp = mainMenuPanel.GetComponent<TweenPosition>();
		tp.enabled=true;
		tp.from = new Vector3(1500,0,0);
		tp.to = new Vector3(0,0,0);
		tp.ResetToBeginning();
	}
}
