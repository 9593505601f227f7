// The scenes Menu, Loading and Main, built in code from the real scripts: only the objects, names, tags,
// components and links that the scripts look up or are wired to. Art is left blank.
using System;
using UnityEngine;

/// <summary>
/// Builds the three scenes on demand: Register hands Host one builder per name, and Host.Load runs
/// it after destroying the previous scene, so every object below is made fresh on each load.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Host keeps the builders in a dictionary, so registering a name again replaces its builder.
	/// Loading is a single object holding LoadingScene.
	/// </summary>
	public static void Register() {
		Host.Register("Menu", Menu);
		Host.Register("Loading", () => Make("Loading").AddComponent<LoadingScene>());
		Host.Register("Main", MainScene);
	}

	/// <summary>
	/// The GameObject constructor adds the object to Host's roots, and setting parent moves it into
	/// the parent's children, so x and y are local to the parent and z is always 0. For example,
	/// Make("Heart1", game, -350, 200) gives localPosition (-350, 200, 0).
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static UILabel Label(string name, Transform parent, string text = "") {
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// A tween that waits, disabled, until a script plays it.
	/// </summary>
	static T Tween<T>(GameObject go) where T : UITweener, new() {
		T tween = go.AddComponent<T>();
		// Host.Step sends Start and Update only to enabled behaviours, so the tween neither starts
		// nor moves until a script enables it.
		tween.enabled = false;
		return tween;
	}

	/// <summary>
	/// Width and height are the full size, centred on the transform's position plus (x, y). For
	/// example, Box(start, 40, 2, false, 20, 1) at (-10, -2.8) spans x -10 to 30 and y -2.8 to
	/// -0.8.
	/// </summary>
	static BoxCollider2D Box(GameObject go, float width, float height, bool isTrigger, float x = 0, float y = 0) {
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.offset = new Vector2(x, y);
		box.isTrigger = isTrigger;
		return box;
	}

	static void Menu() {
		// The panels are roots. Shop and help start 1500 to the left and the exit panel 1500 to
		// the right, so a tween that moves a panel carries its buttons, whose world position is
		// the parent's plus their own.
		TweenPosition mainMenu = Tween<TweenPosition>(Make("MainMenu"));
		TweenPosition shopPanel = Tween<TweenPosition>(Make("ShopPanel", null, -1500));
		TweenPosition helpPanel = Tween<TweenPosition>(Make("HelpPanel", null, -1500));
		// Each menu button gets its own MainMenuScript, all linked to the same three panels.
		Action<GameObject> button = go => {
			MainMenuScript script = go.AddComponent<MainMenuScript>();
			script.mainMenuPanel = mainMenu;
			script.shopPanel = shopPanel;
			script.helpPanel = helpPanel;
		};
		foreach (string name in new[] { "BtnPlay", "BtnShop", "BtnHelp", "BtnRate" }) {
			button(Make(name, mainMenu.transform));
		}
		Shop(shopPanel.gameObject, button);
		button(Make("BtnBackExit", helpPanel.transform));
		// The exit panel has no tween, unlike the other three.
		GameObject exit = Make("ExitPanel", null, 1500);
		exit.AddComponent<PanelExit>();
		button(Make("BtnYes", exit.transform));
		button(Make("BtnResume", exit.transform));
	}

	/// <summary>
	/// The shop of the menu and of the game-over screen; each button gets its script from `button`.
	/// </summary>
	static void Shop(GameObject panel, Action<GameObject> button) {
		// Shared by Menu and MainScene. Only the button action differs: MainMenuScript with panel
		// links in the menu, a bare ButtonScript in the run.
		Shop shop = panel.AddComponent<Shop>();
		shop.txtTotalCoin = Label("txtTotalCoin", panel.transform);
		shop.starIcon = Make("StarIcon", panel.transform).AddComponent<Animator>();
		shop.fireDamage = ShopItem(panel.transform, "fireDamage", "BtnFireDamage", button);
		shop.fireCoolDown = ShopItem(panel.transform, "fireCoolDown", "BtnFireCoolDown", button);
		shop.magnet = ShopItem(panel.transform, "magnet", "BtnMagnet", button);
		shop.healthRegen = ShopItem(panel.transform, "healthRegen", "BtnHealthRegen", button);
		button(Make("BtnHome", panel.transform));
	}

	/// <summary>
	/// Each item holds txtDescription, txtCost, Icon, UpgradeLevel/Level1 to Level4 and the buy
	/// button with a Background sprite, so Transform.FindChild can reach each of them by path from
	/// the item.
	/// </summary>
	static Transform ShopItem(Transform panel, string name, string buttonName, Action<GameObject> button) {
		Transform item = Make(name, panel).transform;
		Label("txtDescription", item);
		Label("txtCost", item);
		Make("Icon", item).AddComponent<UISprite>();
		Transform levels = Make("UpgradeLevel", item).transform;
		for (int i = 1; i <= 4; i++) {
			Make("Level" + i, levels).AddComponent<UISprite>();
		}
		GameObject buy = Make(buttonName, item);
		button(buy);
		Make("Background", buy.transform).AddComponent<UISprite>().spriteName = "BtnBuy";
		return item;
	}

	/// <summary>
	/// The run: UI first, then sound, hero, camera, game controller, the start of the track and the
	/// segment pool, so that the scripts start in the order they need.
	/// </summary>
	static void MainScene() {
		// The run's buttons get a ButtonScript with no links set here.
		Action<GameObject> button = go => go.AddComponent<ButtonScript>();
		Transform ui = Make("UI").transform;
		// UI is an active root in the scene, so AddComponent wakes UIController at once and its
		// Awake runs before the fields below are set. Start comes on the first Host.Step, after
		// the whole scene is built.
		UIController uic = ui.gameObject.AddComponent<UIController>();
		uic.gamePanel = Tween<TweenAlpha>(Make("GamePanel", ui));
		Transform game = uic.gamePanel.transform;
		button(Make("BtnPause", game));
		button(Make("BtnJump", game));
		uic.txtScore = Label("txtScore", game, "0");
		uic.txtCoin = Label("txtCoin", game, "0");
		uic.btnFire = Make("BtnFire", game).AddComponent<UISlider>();
		// UISlider starts at 0; the fire bar starts full.
		uic.btnFire.value = 1;
		uic.btnMagnet = Make("MagnetBar", game).AddComponent<UISlider>();
		uic.health = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// Five hearts in a row, 40 apart: x is -350, -310, -270, -230 and -190, all at y 200.
			uic.health[i] = Make("Heart" + (i + 1), game, -350 + 40 * i, 200);
			uic.health[i].AddComponent<UISprite>().spriteName = "Heart";
		}
		uic.usHealth = Make("RegenBar", game).AddComponent<UISlider>();
		// Made inactive, so Host.Live skips it and its children until it is turned on.
		uic.usHealth.gameObject.SetActive(false);
		uic.runner = Make("Runner", game, -100, 200).transform;
		uic.champoin = Tween<TweenScale>(Make("Champion", game));
		// from keeps TweenScale's default of (1, 1, 1).
		uic.champoin.to = new Vector3(1.5f, 1.5f, 1);

		uic.gameOverPanel = Tween<TweenPosition>(Make("GameOverPanel", ui, -1500));
		Transform over = uic.gameOverPanel.transform;
		uic.txtGOScore = Label("txtGOScore", over);
		uic.txtGOHighScore = Label("txtGOHighScore", over);
		uic.txtGOCoin = Label("txtGOCoin", over);
		uic.txtTotalCoin = Label("txtTotalCoin", over);
		// This tween is not stored in any field of the UIController; it can only be reached
		// through the label's object.
		Tween<TweenScale>(uic.txtTotalCoin.gameObject).to = new Vector3(1.2f, 1.2f, 1);
		uic.txtAwesome = Make("txtAwesome", over);
		uic.txtAwesome.SetActive(false);
		foreach (string name in new[] { "BtnRestart", "BtnHome", "BtnShop" }) {
			button(Make(name, over));
		}

		uic.pausePanel = Tween<TweenPosition>(Make("PausePanel", ui, 0, 1500));
		button(Make("BtnResume", uic.pausePanel.transform));
		button(Make("BtnHome", uic.pausePanel.transform));
		GameObject sound = Make("BtnSound", uic.pausePanel.transform);
		button(sound);
		Make("SoundIcon", sound.transform).AddComponent<UISprite>().spriteName = "BtnSound";

		uic.shopPanel = Tween<TweenPosition>(Make("ShopPanel", ui, -1500));
		Shop(uic.shopPanel.gameObject, button);
		// Kept as a bare Transform; the exit panel has no tween.
		uic.exitPanel = Make("ExitPanel", ui, 1500).transform;
		button(Make("BtnYes", uic.exitPanel));
		button(Make("BtnResumeExit", uic.exitPanel));

		GameObject audio = Make("Sound");
		audio.AddComponent<AudioSource>();
		// The clips carry only a name. Coin and gun sounds get their own AudioSource on child
		// objects, apart from the one on Sound itself.
		SoundCharacter sc = audio.AddComponent<SoundCharacter>();
		sc.jump = new AudioClip { name = "jump" };
		sc.run = new AudioClip { name = "run" };
		sc.landed = new AudioClip { name = "landed" };
		sc.coin = Make("CoinSound", audio.transform).AddComponent<AudioSource>();
		sc.coin.clip = new AudioClip { name = "coin" };
		sc.gunSound = Make("GunSound", audio.transform).AddComponent<AudioSource>();
		sc.gunSound.clip = new AudioClip { name = "gun" };

		// The Rigidbody2D makes Host.Physics move the hero under gravity. Its solid 1 by 1.6 box
		// reaches 0.8 below the root, which is exactly the top of StartWay's ground at -0.8, so
		// the hero starts standing on it.
		GameObject hero = Make("Hero", null, 0, 0, "Player");
		hero.AddComponent<Rigidbody2D>();
		Box(hero, 1, 1.6f, false);
		hero.AddComponent<Animator>();
		hero.AddComponent<MainCharacter>();
		// The child triggers have no body of their own; Host finds the hero's body through the
		// parent chain, so these pairs never trigger against the hero's own box.
		Box(Make("Leg", hero.transform, 0, -0.8f), 0.6f, 0.3f, true).gameObject.AddComponent<Leg>();
		// Inactive, so physics and Live ignore this 12 by 8 trigger until it is turned on.
		Box(Make("Magnet", hero.transform, 0, 0, "magnet"), 12, 8, true).gameObject.SetActive(false);
		// Prefab takes Bullet out of the roots before its components are added, so none of them is
		// woken. With gravityScale 0 the bullet keeps its speed, and a mass of 0.1 makes AddForce
		// give ten times the velocity of mass 1.
		GameObject bullet = Host.Prefab(Make("Bullet", null, 0, 0, "bullet"));
		Rigidbody2D bulletBody = bullet.AddComponent<Rigidbody2D>();
		bulletBody.gravityScale = 0;
		bulletBody.mass = 0.1f;
		Box(bullet, 0.3f, 0.3f, true);
		Make("BulletController", hero.transform, 0.6f, 0.2f).AddComponent<BulletController>().bullet = bullet.transform;

		// Camera.main picks the live camera tagged MainCamera. The position is set after Make,
		// which had set it to zero.
		GameObject cam = Make("Main Camera", tag: "MainCamera");
		cam.transform.localPosition = new Vector3(5, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraFollower>().followTarget = hero.transform;

		GameController gc = Make("GameController").AddComponent<GameController>();
		gc.character = hero.transform;
		gc.lamp = Sprite(Host.Prefab(Make("Lamp")));
		gc.smokeEffect = Sprite(Host.Prefab(Make("Smoke")));
		gc.sparkleEffect = Sprite(Host.Prefab(Make("Sparkle")));
		// Shares the tag "magnet" with the hero's Magnet child.
		GameObject magnet = Host.Prefab(Make("MagnetItem", null, 0, 0, "magnet"));
		Box(magnet, 1, 1, true);
		gc.magnetItem = Sprite(magnet);

		// With the root at (-10, -2.8) and the box offset (20, 1), the ground spans x -10 to 30
		// with its top at -0.8. EndPoint's local x of 40 puts it at world x 30, the ground's right
		// end.
		GameObject start = Make("StartWay", null, -10, -2.8f);
		Box(start, 40, 2, false, 20, 1);
		Make("EndPoint", start.transform, 40, 0);
		// Two segment templates: gap at 12 with the obstacle at 21, and gap at 18 with the
		// obstacle at 8.
		Make("PoolCreator").AddComponent<PoolCreator>().obstacleToInstant = new[] { Segment(12, 21), Segment(18, 8) };
	}

	/// <summary>
	/// Returns the transform because the controller fields that take these templates are
	/// Transforms.
	/// </summary>
	static Transform Sprite(GameObject go) {
		go.AddComponent<SpriteRenderer>();
		return go.transform;
	}

	/// <summary>
	/// A segment 30 long whose ground top is 2 above its root: a gap of 2 with a Dead trigger below it,
	/// an obstacle to jump, four coins and the four enemies.
	/// </summary>
	static GameObject Segment(float gapX, float obstacleX) {
		// For Segment(12, 21): the grounds span x 0 to 12 and 14 to 30, with y 0 to 2. The Dead
		// trigger centred at x 13 fills x 12 to 14, y -1 to 1.9, just under the ground top. The
		// obstacle box spans x 21 to 22, y 2 to 3, resting on the second ground.
		GameObject segment = Host.Prefab(Make("Segment"));
		Transform t = segment.transform;
		Box(Make("Ground", t), gapX, 2, false, gapX / 2, 1);
		Box(Make("Ground", t), 28 - gapX, 2, false, (gapX + 32) / 2, 1);
		Box(Make("Gap", t, gapX + 1, 0.45f, "Dead"), 2, 2.9f, true);
		Box(Make("Obstacle", t, obstacleX + 0.5f, 2.5f, "Obstacle"), 1, 1, false);
		Make("EndPoint", t, 30, 0);
		for (int i = 0; i < 4; i++) {
			// Coins sit at x 3, 4, 5 and 6, each a 0.5 trigger centred 0.8 above the ground top.
			Box(Make("Coin", t, 3 + i, 2.8f, "coin"), 0.5f, 0.5f, true).gameObject.AddComponent<CoinMagnet>();
		}
		Enemy<Bat>(t, 10, 3.4f);
		Enemy<SkeletonGrounded>(t, 16, 2.8f).gameObject.AddComponent<Animator>();
		Enemy<FlyingGhost>(t, 25, 4.5f);
		Enemy<SkeletonWalking>(t, 28, 2.8f);
		return segment;
	}

	/// <summary>
	/// The object is named after the enemy type, such as "Bat", and tagged Enemy. Having no body,
	/// its trigger only fires against colliders that have one, such as the hero's or a bullet's.
	/// Inside a template nothing is woken here.
	/// </summary>
	static T Enemy<T>(Transform segment, float x, float y) where T : EnemyParent, new() {
		GameObject enemy = Make(typeof(T).Name, segment, x, y, "Enemy");
		Box(enemy, 0.8f, 1, true);
		enemy.AddComponent<SpriteRenderer>();
		return enemy.AddComponent<T>();
	}
}
