/*
 * Holds run state and upgrades in one lazily created shared instance. Plain fields reset whenever
 * the instance is replaced after ResetInit. High score, total coins and the four upgrade levels
 * live in PlayerPrefs and persist. Derived getters turn levels into effects, and the Des and price
 * methods turn them into shop text and costs.
 */
using UnityEngine;

public class GameProperty {

	/// <summary>
	/// Built on first access of init; after ResetInit the next access creates a new instance with
	/// the constructor defaults.
	/// </summary>
	private static GameProperty _init;
	private int _bulletDamage;
	private float _increaseDamage;
	private float _runSpeed;
	private float _fireCoolDown;
	private float _regenTime;
	private float _magnetDuration;
	private int _health;
	private bool _isDead;
	private bool _isPause;
	private float _score;
	private int _coin;

	public bool isPause;
	public float score;
	public bool isFireCoolDown;

	string _ppDamage = "damagePP";
	string _ppCoolDown = "coolDownpp";
	string _ppMagnet = "magnetpp";
	string _ppRegen = "regenpp";
	string _ppHighScore = "highScoerpp";
	string _ppCoin = "totalCoinpp";

	public GameProperty() {
		_isDead = false;
		_isPause = false;
		_runSpeed = 250;
		_health = 3;
		_score = 0;
		_coin = 0;
		_bulletDamage = 1;
		_fireCoolDown = 1;
		_magnetDuration = 10;
		_regenTime =  40;
	}

	public void ResetInit() {
		_init = null;
	}


	public static GameProperty init {
		get {
			if(_init == null) {
				_init = new GameProperty();
			}
			return _init;
		}
	}



	public int health {
		get {
			return _health;
		}
		set {
			_health = value;
		}
	}

	public int bulletDamage {
		get {
			return _bulletDamage;
		}
		set {
			_bulletDamage = value;
		}
	}

	public float magnetDuration {
		get {
			// Each magnet level adds 50%: level 2 gives 10 + 10 × 1.0 = 20 seconds.
			return _magnetDuration + (_magnetDuration  * (levelMagnet * 50.0f / 100.0f));
		}
	}

	public float regenTime {
		get {
			// Each regen level removes 5 seconds: level 3 gives 40 − 15 = 25.
			return _regenTime - levelHealthRegen * 5.0f;
		}
	}

	public float runningSpeed {
		get {
			return _runSpeed;
		}
		set {
			// Values above 400 are ignored and the old speed stays, which caps MainCharacter's +1
			// speed ticks at 400.
			if(value <= 400) {
				_runSpeed = value;
			}
		}
	}

	public bool isDead {
		get {
			return _isDead;
		}
		set {
			_isDead = value;
		}
	}

	public int coin {
		get {
			return _coin;
		}
		set {
			_coin = value;
		}
	}

	public float highScore {
		get {
			// PlayerPrefs reads a missing key as 0, so a fresh install starts at 0 (LoadingScene
			// lifts it to 1000).
			return PlayerPrefs.GetFloat(_ppHighScore);
		}
		set {
			PlayerPrefs.SetFloat(_ppHighScore,value);
		}
	}

	public int totalCoin {
		get {
			return PlayerPrefs.GetInt(_ppCoin);
		}
		set {
			PlayerPrefs.SetInt(_ppCoin, value);
		}
	}

	public float fireCoolDown {
		get {
			return _fireCoolDown;
		}
		set {
			_fireCoolDown = value;
		}
	}

	public int levelFire {
		get {
			return PlayerPrefs.GetInt(_ppDamage);
		}

		set {
			PlayerPrefs.SetInt(_ppDamage,value);
		}
	}

	public float levelCoolDown {
		get {
			return PlayerPrefs.GetFloat(_ppCoolDown);
		}
		set {
			PlayerPrefs.SetFloat(_ppCoolDown,value);
		}
	}

	public float levelMagnet {
		get {
			return PlayerPrefs.GetFloat(_ppMagnet);
		}
		set {
			PlayerPrefs.SetFloat(_ppMagnet, value);
		}
	}

	public float levelHealthRegen {
		get {
			return PlayerPrefs.GetFloat(_ppRegen);
		}
		set {
			PlayerPrefs.SetFloat(_ppRegen, value);
		}
	}

	public bool IsFullUpgrade() {
		// Sums the three non-regen levels, so for example all three at level 4 unlock the regen
		// upgrade.
		if(levelCoolDown + levelFire + levelMagnet >=12) {
			return true;
		}
		return false;
	}

	public string DesDamage() {
		// Describes the next level's effect: level 1 shows (1 + 1) × 50 = 100%.
		int temp = levelFire + 1;
		temp *= 50;
		return	"Increase Damage " +  temp + "%";
	}

	public string DesCoolDown() {
		int temp = (int)levelCoolDown + 1;
		temp *= 12;
		return "Cool Down Decrease " +  temp + "%";
	}

	public string DesMagnet() {
		int temp = (int)levelMagnet + 1;
		temp *= 50;
		return "Increase Magnet Duration " +  temp + "%";
	}

	public string DesRegen() {
		if(!IsFullUpgrade()) {
			return "Full Upgrade All Items To Unlock";
		}
		int temp = (int)levelHealthRegen + 1;
		// Describes the next level: level 0 shows 60 − 1 × 6 = 54 seconds.
		temp = 60 - (temp * 6);
		return "Regenate 1 Health Every " + temp + "Sec";
	}

	public int priceFire() {
		// Levels 0 to 3 map to rising prices; any other level returns 0.
		if(levelFire == 0) {
			return 75;
		}
		else if(levelFire == 1) {
			return 250;
		}
		else if(levelFire == 2) {
			return 700;
		}
		else if(levelFire == 3) {
			return 1500;
		}
		return 0;
	}

	public int priceCoolDown() {
		if(levelCoolDown == 0) {
			return 75;
		}
		else if(levelCoolDown == 1) {
			return 250;
		}
		else if(levelCoolDown == 2) {
			return 700;
		}
		else if(levelCoolDown == 3) {
			return 1500;
		}
		return 0;
	}

	public int priceMagnet() {
		if(levelMagnet == 0) {
			return 75;
		}
		else if(levelMagnet == 1) {
			return 250;
		}
		else if(levelMagnet == 2) {
			return 700;
		}
		else if(levelMagnet == 3) {
			return 1500;
		}
		return 0;
	}

	public int priceRegen() {
		// Regen costs more than the other upgrades: 200, 600, 1500 and 3500 for levels 0 to 3.
		if(levelHealthRegen == 0) {
			return 200;
		}
		else if(levelHealthRegen == 1) {
			return 600;
		}
		else if(levelHealthRegen == 2) {
			return 1500;
		}
		else if(levelHealthRegen == 3) {
			return 3500;
		}
		return 0;
	}
}
