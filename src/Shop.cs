/*
 * Drives the upgrade shop. Each of four rows shows a description, a price and a four-segment level
 * bar read from the shared GameProperty, and buying spends its coins and raises a level. Start
 * paints every row and then publishes the instance as Shop.init for the menu buttons. After each
 * purchase the bought row, the coin label and the health-regen row are redrawn, because the regen
 * row stays locked until GameProperty reports a full upgrade.
 */
using UnityEngine;

public class Shop : MonoBehaviour {
	
	public static Shop init;
	
	public Transform fireDamage;
	public Transform fireCoolDown;
	public Transform magnet;
	public Transform healthRegen;
	
	public UILabel txtTotalCoin;
	
	public Animator starIcon;
	
	/// <summary>
	/// This is read when the component is constructed, before any Start runs, so GameProperty.init
	/// has to be assigned by then; every coin and level change below goes straight into that shared
	/// object.
	/// </summary>
	private GameProperty gp = GameProperty.init;
	
	void Start () {	
		Init();
		init = this;
		txtTotalCoin.text = ""+gp.totalCoin;
	}
	
	void Init(){
		InitCoolDown();
		InitFireDamage();
		InitMagnet();
		InitHealthRegen();
	}
	
	void InitFireDamage(){
		fireDamage.FindChild("txtDescription").GetComponent<UILabel>().text = gp.DesDamage();
		fireDamage.FindChild("txtCost").GetComponent<UILabel>().text = ""+gp.priceFire();
		//FireDamage button.
		if(gp.levelFire>=4){
			// At the cap of 4, the buy button's background switches to the tick sprite.
			fireDamage.FindChild("BtnFireDamage/Background").GetComponent<UISprite>().spriteName = "BtnTick";
		}
		//FireDamage Level Bar.
		for(int i =0;i<4;i++){
			// Segment i is lit when the level exceeds i, so level 2 lights children 0 and 1 and
			// dims 2 and 3; UpgradeLevel therefore needs at least four children.
			UISprite sprite = fireDamage.FindChild("UpgradeLevel").GetChild(i).GetComponent<UISprite>();
			if(gp.levelFire>i){
				sprite.color = new Color(1f,1f,1f,1f);
			}
			else
				sprite.color = new Color(0.2f,0.2f,0.2f,1f);
		}
	}
	
	void InitCoolDown(){
		//CoolDown Reduction
		fireCoolDown.FindChild("txtDescription").GetComponent<UILabel>().text = gp.DesCoolDown();
		fireCoolDown.FindChild("txtCost").GetComponent<UILabel>().text = ""+gp.priceCoolDown();
		
		if(gp.levelCoolDown>=4){
			fireCoolDown.FindChild("BtnFireCoolDown/Background").GetComponent<UISprite>().spriteName = "BtnTick";
		}
		for(int i =0;i<4;i++){
			UISprite sprite = fireCoolDown.FindChild("UpgradeLevel").GetChild(i).GetComponent<UISprite>();
			if(gp.levelCoolDown>i){
				sprite.color = new Color(1f,1f,1f,1f);
			}
			else
				sprite.color = new Color(0.2f,0.2f,0.2f,1f);
		}
	}
	
	void InitMagnet(){
		magnet.FindChild("txtDescription").GetComponent<UILabel>().text = gp.DesMagnet();
		magnet.FindChild("txtCost").GetComponent<UILabel>().text = ""+gp.priceMagnet();
		if(gp.levelMagnet>=4){
			magnet.FindChild("BtnMagnet/Background").GetComponent<UISprite>().spriteName = "BtnTick";
		}
		for(int i =0;i<4;i++){
			UISprite sprite = magnet.FindChild("UpgradeLevel").GetChild(i).GetComponent<UISprite>();
			if(gp.levelMagnet>i){
				sprite.color = new Color(1f,1f,1f,1f);
			}
			else
				sprite.color = new Color(0.2f,0.2f,0.2f,1f);
		}
	}
	
	void InitHealthRegen(){
		healthRegen.FindChild("txtDescription").GetComponent<UILabel>().text = gp.DesRegen();
		healthRegen.FindChild("txtCost").GetComponent<UILabel>().text = ""+gp.priceRegen();
		// While locked, the icon becomes the secret sprite and the buy button and price are
		// hidden; once unlocked, both are shown again.
		if(!gp.IsFullUpgrade()){
			healthRegen.FindChild("Icon").GetComponent<UISprite>().spriteName = "ItemSecret";
			healthRegen.FindChild("BtnHealthRegen").gameObject.SetActive(false);
			healthRegen.FindChild("txtCost").gameObject.SetActive(false);
		}
		else{
			healthRegen.FindChild("Icon").GetComponent<UISprite>().spriteName = "itemHealthUpdate";
			healthRegen.FindChild("BtnHealthRegen").gameObject.SetActive(true);
			healthRegen.FindChild("txtCost").gameObject.SetActive(true);
			healthRegen.FindChild("txtCost").GetComponent<UILabel>().text = ""+gp.priceRegen();
		}
		if(gp.levelHealthRegen>=4){
			healthRegen.FindChild("BtnHealthRegen/Background").GetComponent<UISprite>().spriteName = "BtnTick";
		}
		for(int i =0;i<4;i++){
			UISprite sprite = healthRegen.FindChild("UpgradeLevel").GetChild(i).GetComponent<UISprite>();
			if(gp.levelHealthRegen>i){
				sprite.color = new Color(1f,1f,1f,1f);
			}
			else
				sprite.color = new Color(0.2f,0.2f,0.2f,1f);
		}
	}
	
	public void UpgradeDamage(){
		// Both price reads happen before the level is raised, so the coins taken equal the price
		// that passed the check. A short balance or a maxed level instead fires the star icon's
		// IsTrigger animation.
		if(gp.totalCoin>=gp.priceFire() && gp.levelFire<4){
			gp.totalCoin-=gp.priceFire();
			gp.levelFire++;
			InitFireDamage();
			txtTotalCoin.text = ""+gp.totalCoin;
			// The regen row is redrawn here because raising this level can complete the set that
			// unlocks it.
			InitHealthRegen();
		}else{
			starIcon.SetTrigger("IsTrigger");
		}
	}
	
	public void UpgradeCoolDown(){
		if(gp.totalCoin>=gp.priceCoolDown() && gp.levelCoolDown<4){
			gp.totalCoin-=gp.priceCoolDown();
			gp.levelCoolDown++;
			InitCoolDown();
			txtTotalCoin.text = ""+gp.totalCoin;
			InitHealthRegen();
		}else{
			starIcon.SetTrigger("IsTrigger");
		}
	}
	
	public void UpgradeMagnet(){
		if(gp.totalCoin>=gp.priceMagnet() && gp.levelMagnet<4){
			gp.totalCoin-=gp.priceMagnet();
			gp.levelMagnet++;
			InitMagnet();
			txtTotalCoin.text = ""+gp.totalCoin;
			InitHealthRegen();
		}else{
			starIcon.SetTrigger("IsTrigger");
		}
	}
	
	public void UpgradeRegen(){
		// Regen has the same cap of 4 but only redraws its own row, since no other row depends on
		// it.
		if(gp.totalCoin>=gp.priceRegen() && gp.levelHealthRegen<4){
			gp.totalCoin-=gp.priceRegen();
			gp.levelHealthRegen++;
			txtTotalCoin.text = ""+gp.totalCoin;
			InitHealthRegen();
		}else{
			starIcon.SetTrigger("IsTrigger");
		}
	}
	
}
