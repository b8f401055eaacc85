/*
 * Drives the menu, shop, stats, scene-switch, external-link, saved-data, mission, prototype and
 * analytics components through the EngineTest harness, asserting on component fields, loaded scene
 * names and PlayerPrefs. Each test builds wired objects with Make, Press, BuildShop and Item, or
 * loads a scene, so no scene assets are needed. Input then goes through Player and time advances
 * with Frames. Singletons such as GameDataManager.instance, SFX.instance, GA_Queue and PlayerPrefs
 * are shared, so each test sets every value it later reads before acting. Most effects only show
 * after at least one Frames call.
 */
using System.IO;
using System.Reflection;
using QualaVik;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : EngineTest
{
	/// <summary>
	/// Creates a named object at (x, y) through Scenes.Go and attaches a T, so helpers and tests
	/// get the component and its object in one call.
	/// </summary>
	static T Make<T>(string name, float x = 0f, float y = 0f) where T : Component
	{
		return Scenes.Go(name, null, x, y).AddComponent<T>();
	}

	/// <summary>
	/// The button's object is named after the action, so GameObject.Find(action.ToString()) can
	/// locate it later. The one frame after the click lets the action take effect before the caller
	/// asserts.
	/// </summary>
	static GameObject Press(MainMenuAction.Action action)
	{
		MainMenuAction button = Make<MainMenuAction>(action.ToString());
		button.actionOnClick = action;
		button.mmcl = Scenes.menuCamera;
		Player.Click(button.gameObject);
		Frames(1);
		return button.gameObject;
	}

	/// <summary>
	/// All three items share one price, and each Item call fills the matching purchased_* marker
	/// through its out parameter. No frame is stepped here, so callers must step one before reading
	/// the shop's text.
	/// </summary>
	static Shop BuildShop(int price)
	{
		Shop shop = Make<Shop>("Shop");
		shop.txt_shellInBank = Make<TextMesh>("BankText");
		shop.btn_shellMagnet = Item(shop, ShopAction.Action.BUY_SHELL_MAGNET, price, out shop.purchased_SM);
		shop.btn_diveLight = Item(shop, ShopAction.Action.BUY_DIVE_LIGHT, price, out shop.purchased_DL);
		shop.btn_divingBoot = Item(shop, ShopAction.Action.BUY_DIVING_BOOTS, price, out shop.purchased_DB);
		return shop;
	}

	/// <summary>
	/// The marker is a plain object named after the action plus "_Purchased". The tests expect the
	/// shop to activate it once the item is bought.
	/// </summary>
	static ShopAction Item(Shop shop, ShopAction.Action action, int price, out GameObject marker)
	{
		ShopAction button = Make<ShopAction>(action.ToString());
		button.actionOnClick = action;
		button.amountRequired = price;
		button.shop = shop;
		marker = Scenes.Go(action + "_Purchased");
		return button;
	}

	/// <summary>
	/// One frame is enough for a queued load; timed screens such as the splash pass a larger count.
	/// </summary>
	static void Loads(string level, int frames = 1)
	{
		Frames(frames);
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void J16_MainMenuInitsAdsSwipesOpensPanelsAndDropsTheDiver()
	{
		// Clears the private static flag by reflection so the menu runs its ads setup again even
		// after an earlier test set it. If the field name stops matching, GetField returns null
		// and SetValue throws.
		typeof(MainMenuAction).GetField("advertisementUnityInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		// Set to 5 so the assert below, which expects 2, shows that loading the menu resets the
		// cage.
		GameDataManager.instance.sharkCage = 5;
		Load(Scenes.Menu);
		Frames(1);
		Assert.Equal(2, GameDataManager.instance.sharkCage);
		Assert.True(Advertisement.isReady());
		Assert.False(Scenes.adButton.activeSelf);
		Assert.False(Scenes.menuCamera.store.activeSelf);

		// A leftward drag of 400 units; the camera is expected to settle on the side frame at x =
		// 15 within 90 frames.
		Player.Touch(TouchPhase.Began, Vector2.zero);
		Frames(1);
		Player.Touch(TouchPhase.Moved, new Vector2(-400f, 0f));
		Frames(90);
		Assert.Equal(new Vector3(15f, 0f, 0f), Scenes.menuCamera.transform.position);
		// The top frame sits at y = 10, and leaving it returns to the frame it came from, (15, 0),
		// not to the origin.
		Press(MainMenuAction.Action.GO_TO_TOP_FRAME);
		Frames(240);
		Assert.Equal(new Vector3(0f, 10f, 0f), Scenes.menuCamera.transform.position);
		Press(MainMenuAction.Action.AWAY_FROM_TOP_FRAME);
		Frames(240);
		Assert.Equal(new Vector3(15f, 0f, 0f), Scenes.menuCamera.transform.position);

		Press(MainMenuAction.Action.SHOW_STORE);
		Assert.True(Scenes.menuCamera.store.activeSelf);
		Press(MainMenuAction.Action.CLOSE_STORE);
		Assert.False(Scenes.menuCamera.store.activeSelf);
		// With the cage at 2, the disabled-feature panel shows its "none" child and hides
		// "armour".
		Press(MainMenuAction.Action.SHOW_FEATURE_DISABLED);
		Assert.True(Scenes.menuCamera.disabledFeature.activeSelf);
		Assert.True(Scenes.menuCamera.none.activeSelf);
		Assert.False(Scenes.menuCamera.armour.activeSelf);
		Press(MainMenuAction.Action.CLOSE_FEATURE_DISABLED);
		Assert.False(Scenes.menuCamera.disabledFeature.activeSelf);

		// A trigger at the origin and a gravity-free diver tagged Player at y = 3; the 30 idle
		// frames check that nothing loads before the click.
		MenuTriggers start = Make<MenuTriggers>("StartTrigger");
		start.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
		MainMenuAction divey = Make<MainMenuAction>("Divey", 0f, 3f);
		divey.tag = "Player";
		divey.actionOnClick = MainMenuAction.Action.START_GAME_WITH_DIVEY;
		divey.gameObject.AddComponent<CircleCollider2D>();
		divey.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0f;
		Frames(30);
		Assert.Equal(Scenes.Menu, Application.loadedLevelName);
		Player.Click(divey.gameObject);
		Frames(1);
		Assert.Equal("QualaVik", GameDataManager.instance.StartGameWith);
		// Waits until the diver falls to the trigger or the scene changes, then requires that the
		// change went to Loading.
		while (Application.loadedLevelName == Scenes.Menu && divey.transform.position.y > -1f)
			Frames(1);
		Assert.Equal(Scenes.Loading, Application.loadedLevelName);
		// Each scene's sounds play through its own source, not one a former scene destroyed.
		Assert.True(SFX.instance.soundSource);
		// From Loading, the first dive loads after one frame.
		Loads(Scenes.Dives[0]);

		Load(Scenes.Menu);
		Assert.True(SFX.instance.soundSource);
		// Press already stepped a frame, so the selection and the switch to Loading are visible at
		// once.
		Press(MainMenuAction.Action.START_BITEY_SHARKJAYNE);
		Assert.Equal(1, GameDataManager.instance.playerSelection);
		Assert.Equal(Scenes.Loading, Application.loadedLevelName);
		Loads(Scenes.Dives[1]);
		// Registers a builder for the credits scene that adds a Back object with MainMenuAction,
		// so Escape there is expected to return to the menu.
		Player.Scene("CreditsBiteyShark", () => Scenes.Go("Back").AddComponent<MainMenuAction>());
		Load("CreditsBiteyShark");
		Player.Key(KeyCode.Escape);
		Loads(Scenes.Menu);
		// The start button resets the selection to 0, undoing the 1 chosen above.
		Player.Click(Scenes.startButton);
		Loads(Scenes.Loading);
		Assert.Equal(0, GameDataManager.instance.playerSelection);
	}

	[Fact]
	public void J17_SharkCageAdGivesTheNextDiveItsLivesAndCage()
	{
		// A one-second ad countdown that the dive must run down to zero or below within 100
		// frames, while also setting the cage to 2.
		GlobalVariables.advertisementTime = 1f;
		GameDataManager.instance.sharkCage = 5;
		Load(Scenes.Dives[0]);
		Frames(100);
		Assert.True(GlobalVariables.advertisementTime <= 0f);
		Assert.Equal(2, GameDataManager.instance.sharkCage);

		Load(Scenes.Menu);
		Frames(1);
		Assert.True(Scenes.adButton.activeSelf);
		// A fixed seed makes the ad reward repeatable: cage 3, the countdown back at 30, the ad
		// button hidden and the panel's "used" child shown.
		Random.seed = 1;
		Player.Click(Scenes.adButton);
		Frames(1);
		Assert.Equal(3, GameDataManager.instance.sharkCage);
		Assert.Equal(30f, GlobalVariables.advertisementTime);
		Assert.False(Scenes.adButton.activeSelf);
		Assert.True(Scenes.menuCamera.disabledFeature.activeSelf);
		Assert.True(Scenes.menuCamera.used.activeSelf);
		Assert.False(Scenes.menuCamera.none.activeSelf);

		// Cage 3 gives 3 lives and only the broken cage front rendered.
		Load(Scenes.Dives[0]);
		Frames(1);
		Assert.Equal("3", UI.instance.lifeText.text);
		Assert.False(GameObject.Find("DiveyCageFrontGood").renderer.enabled);
		Assert.True(GameObject.Find("DiveyCageFrontBroken").renderer.enabled);
		Assert.False(GameObject.Find("DiveyCageFrontArmoured").renderer.enabled);

		// Cage 5 keeps the scene's cage: the armoured one alone.
		GameDataManager.instance.sharkCage = 5;
		Load(Scenes.Dives[0]);
		Frames(1);
		Assert.Equal("5", UI.instance.lifeText.text);
		Assert.False(GameObject.Find("DiveyCageFrontGood").renderer.enabled || GameObject.Find("DiveyCageFrontBroken").renderer.enabled);
		Assert.True(GameObject.Find("DiveyCageFrontArmoured").renderer.enabled);
	}

	/// <summary>
	/// Clicks the three shop buttons with one frame between them. staysShown false means each
	/// bought button hides itself; true means it stays.
	/// </summary>
	static void ClickEachButton(Shop shop, bool staysShown)
	{
		foreach (ShopAction button in new[] { shop.btn_shellMagnet, shop.btn_diveLight, shop.btn_divingBoot })
		{
			Player.Click(button.gameObject);
			Frames(1);
			Assert.Equal(staysShown, button.gameObject.activeSelf);
		}
	}

	[Fact]
	public void J18_ShopBuysEachItemWithBankedShells()
	{
		// 600 = 3 × 200, so every purchase succeeds and the bank ends at exactly 0.
		GameDataManager.instance.ShellInBank = 600;
		Shop shop = BuildShop(200);
		Frames(1);
		Assert.Equal("600", shop.txt_shellInBank.text);
		Assert.False(shop.purchased_SM.activeSelf);
		ClickEachButton(shop, false);
		Assert.Equal(0, GameDataManager.instance.ShellInBank);
		Assert.Equal("0", shop.txt_shellInBank.text);
		Assert.True(shop.purchased_SM.activeSelf && shop.purchased_DL.activeSelf && shop.purchased_DB.activeSelf);
		Assert.True(PlayerPrefsX.Bool["boughtShellMagnet"] && PlayerPrefsX.Bool["boughtDiveLight"] && PlayerPrefsX.Bool["boughtDivingBoots"]);
	}

	[Fact]
	public void ShopWithTooFewShellsBuysNothing()
	{
		// One shell short of the 200 price, so every click fails and bank, text, markers and
		// bought flags all stay as they were.
		GameDataManager.instance.ShellInBank = 199;
		Shop shop = BuildShop(200);
		ClickEachButton(shop, true);
		Assert.Equal(199, GameDataManager.instance.ShellInBank);
		Assert.Equal("199", shop.txt_shellInBank.text);
		Assert.False(shop.purchased_SM.activeSelf || shop.purchased_DL.activeSelf || shop.purchased_DB.activeSelf);
		Assert.False(PlayerPrefsX.Bool["boughtShellMagnet"] || PlayerPrefsX.Bool["boughtDiveLight"] || PlayerPrefsX.Bool["boughtDivingBoots"]);
	}

	[Fact]
	public void J19_StatsShowAndResetRestoresStartingData()
	{
		// The values check formatting: best depth shows one decimal ("120.5"), best time two
		// ("33.25"), last depth one ("40.0"), last time two ("12.50"), while CheckScore uses two
		// for both.
		GameDataManager.instance.MaximumDepthAchieved = 120.5f;
		GameDataManager.instance.MaximumTimeAchieved = 33.25f;
		GameDataManager.instance.ShellInBank = 7;
		PlayerPrefsX.Float["LastGameDepth"] = 40f;
		PlayerPrefsX.Float["GameDuration"] = 12.5f;
		PlayerPrefsX.Bool["boughtDiveLight"] = true;
		GameDataManager.instance.sharkCage = 5;
		StatDisplay stats = Make<StatDisplay>("Stats");
		stats.txt_depth = Make<TextMesh>("Depth");
		stats.txt_max = Make<TextMesh>("Max");
		stats.txt_last = Make<TextMesh>("Last");
		stats.txt_time = Make<TextMesh>("Time");
		CheckScore score = Make<CheckScore>("Score");
		score.depthText = Make<GUIText>("LastDepth");
		score.durationText = Make<GUIText>("LastDuration");
		GameDataReset reset = Make<GameDataReset>("Reset");
		reset.sd = stats;
		// The shop is priced at 100; boughtDiveLight is already true, so its purchased marker is
		// expected to show after the first frames.
		reset.shop = BuildShop(100);
		Frames(2);
		Assert.Equal("Depth : 120.5", stats.txt_depth.text);
		Assert.Equal("Time : 33.25", stats.txt_max.text);
		Assert.Equal("Depth : 40.0", stats.txt_last.text);
		Assert.Equal("Time : 12.50", stats.txt_time.text);
		Assert.Equal("Depth (M): 40.00", score.depthText.text);
		Assert.Equal("GameTime (S): 12.50", score.durationText.text);
		Assert.True(reset.shop.purchased_DL.activeSelf);

		// Reset zeroes the stats, sets the bank to 1000, and shows the dive light button again
		// with its marker hidden.
		Player.Click(reset.gameObject);
		Frames(1);
		Assert.Equal("Depth : 0.0", stats.txt_depth.text);
		Assert.Equal("Time : 0.00", stats.txt_max.text);
		Assert.Equal("Depth : 0.0", stats.txt_last.text);
		Assert.Equal("1000", reset.shop.txt_shellInBank.text);
		Assert.True(reset.shop.btn_diveLight.gameObject.activeSelf);
		Assert.False(reset.shop.purchased_DL.activeSelf);
		Assert.Equal("Depth (M): 0.00", score.depthText.text);
		Assert.Equal("GameTime (S): 0.00", score.durationText.text);
		// The next dive starts from the starting cage value, 2 lives.
		Load(Scenes.Dives[0]);
		Frames(1);
		Assert.Equal(2, Scenes.diver.GetComponent<DiveyController>().settings.life);
	}

	[Fact]
	public void J20_SceneSwitchesLoadTheirScenes()
	{
		// The splash holds for 200 frames and then reaches the menu within 45 more. LoadingBack
		// holds for 170 and reaches the menu within 20.
		Load(Scenes.Splash);
		Loads(Scenes.Splash, 200);
		Loads(Scenes.Menu, 45);
		Load(Scenes.LoadingBack);
		Loads(Scenes.LoadingBack, 170);
		Loads(Scenes.Menu, 20);
		GameDataManager.instance.playerSelection = 1;
		// With selection 1, Loading goes to the second dive.
		Load(Scenes.Loading);
		Loads(Scenes.Dives[1]);

		// LoadThisLevelCredits loads its sceneName with no input, within one frame.
		Make<LoadThisLevelCredits>("Credits").sceneName = Scenes.Splash;
		Loads(Scenes.Splash);
		// A second collider at the same origin overlaps the trigger, and the menu is expected to
		// load.
		Make<BackToMainMenu>("Back").gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
		Make<CircleCollider2D>("Anything");
		Loads(Scenes.Menu);
		SimpleSceneSwitch click = Make<SimpleSceneSwitch>("Switch");
		click.sceneName = Scenes.Splash;
		Player.Click(click.gameObject);
		Loads(Scenes.Splash);
		// Clicks a screen point with no object built under it.
		Make<GoToThisScene>("GoTo").targetScene = Scenes.Menu;
		Player.Click(900f, 600f);
		Loads(Scenes.Menu);

		// Each tuple pairs a screen point with the scene SceneSwitch should load there.
		// Player.Scene registers an empty scene under each name so the load can succeed, and a new
		// SceneSwitch is built on every pass.
		foreach (var (x, y, level) in new[] { (480f, 100f, "Info"), (100f, 590f, "Previous"), (870f, 590f, "Next"), (480f, 590f, "MenuScene") })
		{
			Player.Scene(level, () => { });
			SceneSwitch sceneSwitch = Make<SceneSwitch>("SceneSwitch");
			sceneSwitch.infoScene = "Info";
			sceneSwitch.previousScene = "Previous";
			sceneSwitch.nextScene = "Next";
			sceneSwitch.menuScene = "MenuScene";
			Player.Click(x, y);
			Loads(level);
		}

		// Quit must set Player.QuitRequested, and Resume must send the game back to the menu.
		MenuQuit quit = Make<MenuQuit>("Quit");
		quit.SendMessage("Quit");
		Assert.True(Player.QuitRequested);
		quit.SendMessage("Resume");
		Loads(Scenes.Menu);
	}

	[Fact]
	public void UnknownSceneLoadsNothing()
	{
		Load(Scenes.Menu);
		// Escape after START_CREDITS must leave the menu loaded with its start button and the
		// pressed button still present.
		Press(MainMenuAction.Action.START_CREDITS);
		Player.Key(KeyCode.Escape);
		Frames(1);
		Assert.Equal(Scenes.Menu, Application.loadedLevelName);
		Assert.True(Scenes.startButton);
		Assert.True(GameObject.Find(MainMenuAction.Action.START_CREDITS.ToString()));
	}

	/// <summary>
	/// Stops the sound first so the isPlaying check proves the component started it. SendMessage
	/// calls a method named "update" on the new component, and the URL it opened is returned.
	/// </summary>
	static string Open<T>() where T : MonoBehaviour
	{
		SFX.instance.soundSource.Stop();
		Make<T>(typeof(T).Name).SendMessage("update");
		Assert.True(SFX.instance.soundSource.isPlaying);
		return Player.OpenedURL;
	}

	[Fact]
	public void J21_ExternalLinksOpenTheirPagesWithAButtonSound()
	{
		// Registers a button clip on a new source, so the final check can confirm that each link
		// played exactly that clip.
		AudioClip button = new AudioClip { name = "SFX_Button" };
		SFX.instance.soundSource = Make<AudioSource>("Sound");
		SFX.instance.Add("SFX_Button", button);
		// Three of the links are checked only by their prefix; the studio link must match exactly.
		Assert.StartsWith("https://play.google.com/store/apps/", Open<LoadDiveyOOGoogle>());
		Assert.StartsWith("https://itunes.apple.com/", Open<LoadDiveyOOiTunes>());
		Assert.StartsWith("https://www.facebook.com/", Open<LoadFacebookURL>());
		Assert.Equal("http://www.studio.example", Open<LoadTorvavanURL>());
		Assert.Same(button, SFX.instance.soundSource.clip);
	}

	[Fact]
	public void J23_SavedDataRoundTripsThroughPlayerPrefs()
	{
		PlayerPrefsX.StringData["name"] = "Jones";
		PlayerPrefsX.Bool["flag"] = true;
		PlayerPrefsX.Int["count"] = -3;
		PlayerPrefsX.Float["depth"] = 12.5f;
		PlayerPrefsX.IntArray["ints"] = new[] { 4, -5, 6 };
		PlayerPrefsX.FloatArray["floats"] = new[] { 1.5f, -0.25f };
		Assert.Equal("Jones", PlayerPrefsX.StringData["name"]);
		Assert.True(PlayerPrefsX.Bool["flag"]);
		// GetInt on the same key reads 0, so a true Bool is not stored there as the int 1.
		Assert.Equal(0, PlayerPrefs.GetInt("flag"));
		Assert.Equal(-3, PlayerPrefsX.Int["count"]);
		Assert.Equal(12.5f, PlayerPrefsX.Float["depth"]);
		Assert.Equal(new[] { 4, -5, 6 }, PlayerPrefsX.IntArray["ints"]);
		Assert.Equal(new[] { 1.5f, -0.25f }, PlayerPrefsX.FloatArray["floats"]);

		GameDataManager data = GameDataManager.instance;
		// Setting these properties writes the PlayerPrefs keys at once, and playerSelection reads
		// its key back.
		data.ShellInBank = 250;
		data.ShellInBankPreGame = 200;
		data.ContinueFee = 150;
		data.MaximumDepthAchieved = 80f;
		Assert.Equal(250, PlayerPrefs.GetInt("shellInBank"));
		Assert.Equal(200, PlayerPrefs.GetInt("shellInBankPreGame"));
		Assert.Equal(150, PlayerPrefs.GetInt("continueFee"));
		Assert.Equal(80f, PlayerPrefs.GetFloat("maximumDepthAchieved"));
		PlayerPrefs.SetInt("playerSelection", 1);
		Assert.Equal(1, data.playerSelection);
	}

	[Fact]
	public void PlayerPrefsXBoolArraysEmptyWritesAndMissingKeys()
	{
		// Each bool is stored one per line, with 0 for true and 1 for false.
		PlayerPrefsX.BoolArray["bools"] = new[] { true, false, true };
		Assert.Equal("0\n1\n0", PlayerPrefs.GetString("bools"));
		PlayerPrefsX.IntArray["ints"] = new[] { 1, 2 };
		PlayerPrefsX.FloatArray["floats"] = new[] { 0.5f };
		// Writing empty arrays leaves the earlier stored values, so the reads below still return
		// them.
		PlayerPrefsX.BoolArray["bools"] = new bool[0];
		PlayerPrefsX.IntArray["ints"] = new int[0];
		PlayerPrefsX.FloatArray["floats"] = new float[0];
		Assert.Equal(new[] { true, false, true }, PlayerPrefsX.BoolArray["bools"]);
		Assert.Equal(new[] { 1, 2 }, PlayerPrefsX.IntArray["ints"]);
		Assert.Equal(new[] { 0.5f }, PlayerPrefsX.FloatArray["floats"]);

		// Missing keys read as null, false, 0 or empty arrays, and reading them does not create
		// the key.
		Assert.Null(PlayerPrefsX.StringData["missing"]);
		Assert.False(PlayerPrefsX.Bool["missing"]);
		Assert.Equal(0, PlayerPrefsX.Int["missing"]);
		Assert.Equal(0f, PlayerPrefsX.Float["missing"]);
		Assert.Empty(PlayerPrefsX.BoolArray["missing"]);
		Assert.Empty(PlayerPrefsX.IntArray["missing"]);
		Assert.Empty(PlayerPrefsX.FloatArray["missing"]);
		Assert.False(PlayerPrefs.HasKey("missing"));
	}

	[Fact]
	public void J25_MissionCountsKeyPressesAndStatsSave()
	{
		// The mission follows the per-game stat "A" up to 2. Player.Labels shows the progress text
		// first and the completion text second, and each A press adds one.
		StatTracker.OneGame["A"] = 0;
		MissionManager missions = Make<MissionManager>("Missions");
		missions.mission.statName = "A";
		missions.mission.target = 2;
		Frames(1);
		Assert.Equal(new[] { "0 / 2", "" }, Player.Labels);
		Player.Key(KeyCode.A);
		Frames(1);
		Assert.Equal(new[] { "1 / 2", "" }, Player.Labels);
		Player.Key(KeyCode.A);
		Frames(1);
		Assert.Equal(new[] { "2 / 2", "Completed!" }, Player.Labels);

		// Lifetime loads 5 from PlayerPrefs, and saving adds the 2 counted this game: 5 + 2 = 7.
		PlayerPrefs.SetInt("A", 5);
		StatTracker.LifeTime.Load();
		Assert.Equal(5, StatTracker.LifeTime["A"]);
		StatTracker.LifeTime.SaveOneGame();
		StatTracker.LifeTime.SaveLifeTime();
		Assert.Equal(7, PlayerPrefs.GetInt("A"));
	}

	[Fact]
	public void J26_PrototypeAchievementsDropFCBAndTintBelowTenBounces()
	{
		// With a threshold of 1, both handlers survive the first A press, and one is removed on
		// the second.
		PrototypeAchievement chain = Make<PrototypeAchievement>("Chain");
		chain.countBeforeDeletingFCB = 1;
		Frames(1);
		Assert.Equal(2, chain.fc.GetInvocationList().Length);
		Player.Key(KeyCode.A);
		Frames(1);
		Assert.Equal(2, chain.fc.GetInvocationList().Length);
		Player.Key(KeyCode.A);
		Frames(1);
		Assert.Single(chain.fc.GetInvocationList());

		// The bouncer starts out scaled to (10, 0.1, 10) and tinted red. After 12 bounces, above
		// ten, the S press saves the count and leaves the test's white unchanged.
		PrototypeAchievementV1 bouncer = Make<PrototypeAchievementV1>("Bouncer");
		MeshRenderer mesh = bouncer.gameObject.AddComponent<MeshRenderer>();
		Frames(1);
		Assert.Equal(new Vector3(10f, 0.1f, 10f), bouncer.transform.localScale);
		Assert.Equal(Color.red, mesh.materials[0].color);
		mesh.materials[0].color = Color.white;
		for (int i = 0; i < 12; i++)
			bouncer.gameObject.SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.RequireReceiver);
		Player.Key(KeyCode.S);
		Frames(1);
		Assert.Equal(12, PlayerPrefsX.Int["Prototype-BounceCount"]);
		Assert.Equal(Color.white, mesh.materials[0].color);
	}

	[Fact]
	public void J27_InputTestSavesShowsAndSnaps()
	{
		// The GUI controls are hit by screen position: the field at y = 10, save at 30, screenshot
		// at 50 and display at 70.
		InputTest input = Make<InputTest>("InputTest");
		Frames(1);
		Player.Click(10f, 10f);
		Player.Type("42");
		Frames(1);
		Player.Click(10f, 30f);
		Frames(1);
		Assert.Equal("42", PlayerPrefs.GetString("testNumber"));
		Player.Click(10f, 70f);
		Frames(1);
		Assert.Equal("Test # : 42", typeof(InputTest).GetField("display", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(input));
		Player.Click(10f, 50f);
		Frames(1);
		// The screenshot files are deleted before the count is asserted, so they are removed even
		// when the assertion fails.
		string[] shots = Directory.GetFiles(".", "DJ-*.png");
		foreach (string shot in shots)
			File.Delete(shot);
		Assert.Single(shots);
	}

	[Fact]
	public void TouchTestScenesMoveBarsAndCameras()
	{
		// The expected bar scales match a tenth of the drag or the delta: two moves of (-60, 20)
		// total (-120, 40), giving -12 and 4, and the last delta of -60 gives -6.
		TouchDeltaTest bars = Make<TouchDeltaTest>("Bars");
		bars.dragObjectX = Make<MeshRenderer>("DragX").transform;
		bars.dragObjectY = Make<MeshRenderer>("DragY").transform;
		bars.deltaObjectX = Make<MeshRenderer>("DeltaX").transform;
		bars.deltaObjectY = Make<MeshRenderer>("DeltaY").transform;
		CameraSwipeTest swipe = Make<CameraSwipeTest>("Swipe");
		MainMenuCamera menu = Make<MainMenuCamera>("MenuCamera");
		// A menu camera limited by a frame of 20 left and right and 10 top and bottom; after
		// release it is expected to settle at (12.5, -5).
		menu.frame = new MainMenuCamera.Frame { Left = 20f, Right = 20f, Top = 10f, Bottom = 10f };
		Frames(1);
		Assert.Equal(Color.blue, bars.dragObjectX.GetComponent<MeshRenderer>().material.color);
		Assert.Equal(Color.red, bars.deltaObjectY.GetComponent<MeshRenderer>().material.color);

		Player.Touch(TouchPhase.Moved, new Vector2(-60f, 20f));
		Frames(1);
		Player.Touch(TouchPhase.Moved, new Vector2(-60f, 20f));
		Frames(1);
		Assert.Equal(new Vector3(-12f, 0.5f, 0.5f), bars.dragObjectX.localScale);
		Assert.Equal(new Vector3(0.5f, 4f, 0.5f), bars.dragObjectY.localScale);
		Assert.Equal(new Vector3(-6f, 0.3f, 0.3f), bars.deltaObjectX.localScale);
		Assert.Equal(new Vector3(0f, -40f, 0f), swipe.transform.position);
		Assert.Equal(2f, menu.transform.position.x, 4);
		Assert.Equal(-0.6666667f, menu.transform.position.y, 4);

		Player.Touch(TouchPhase.Ended, Vector2.zero);
		Frames(90);
		Assert.Equal(new Vector3(12.5f, -5f, 0f), menu.transform.position);
		// A new move of 10 after the touch ended gives an X drag scale of 1, so the drag total
		// restarts.
		Player.Touch(TouchPhase.Moved, new Vector2(10f, 0f));
		Frames(1);
		Assert.Equal(new Vector3(1f, 0.5f, 0.5f), bars.dragObjectX.localScale);
	}

	[Fact]
	public void ClickAndTriggerTestScenesChangeTheirObjects()
	{
		// A click tints the object with red and blue between 0.5 and 0.9. NextSubject raises the
		// stored 4 to 5, and ResetSubject writes 0. SetRenderQueue sets queue 3000, and
		// OnCollision destroys what enters it but not itself.
		MeshRenderer tinted = Make<OnMouseTest>("Tinted").gameObject.AddComponent<MeshRenderer>();
		PlayerPrefsX.Int["subjectNumber"] = 4;
		NextSubject next = Make<NextSubject>("Next");
		next.display_subjectNumber = Make<GUIText>("Subject");
		ResetSubject reset = Make<ResetSubject>("Reset");
		reset.display_subjectNumber = next.display_subjectNumber;
		OnCollision destroyer = Make<OnCollision>("Destroyer");
		Collider intruder = Make<Collider>("Intruder");
		SetRenderQueue queue = Make<SetRenderQueue>("Queue");
		MeshRenderer queued = queue.gameObject.AddComponent<MeshRenderer>();
		Frames(1);
		Assert.Equal("4", next.display_subjectNumber.text);
		Assert.Equal(3000, queued.materials[0].renderQueue);

		Player.Click(tinted.gameObject);
		Player.Click(next.gameObject);
		Frames(1);
		Color c = tinted.material.color;
		Assert.NotEqual(Color.white, c);
		Assert.InRange(c.r, 0.5f, 0.9f);
		Assert.InRange(c.b, 0.5f, 0.9f);
		Assert.Equal("5", next.display_subjectNumber.text);
		Assert.Equal(5, PlayerPrefsX.Int["subjectNumber"]);
		Player.Click(reset.gameObject);
		Frames(1);
		Assert.Equal("0", next.display_subjectNumber.text);
		Assert.Equal(0, PlayerPrefsX.Int["subjectNumber"]);

		destroyer.gameObject.SendMessage("OnTriggerEnter", intruder, SendMessageOptions.RequireReceiver);
		Frames(1);
		Assert.False(intruder.gameObject);
		Assert.True(destroyer.gameObject);
	}

	[Fact]
	public void J29_NewUserQueuesTheFieldsGiven()
	{
		// GA_Queue is static, so it is cleared first. Of the 11 arguments, 5 are null and skipped,
		// leaving 6 fields. Gender goes in as a char, numbers as strings, and the empty string is
		// kept.
		GA_Queue.Items.Clear();
		new GA_User().NewUser(GA_User.Gender.Female, 1990, 0, "ios", null, "Android", null, null, null, null, "");
		Assert.Single(GA_Queue.Items);
		Assert.Equal(GA_Submit.CategoryType.GA_User, GA_Queue.Items[0].Value);
		System.Collections.Hashtable user = GA_Queue.Items[0].Key;
		Assert.Equal(6, user.Count);
		Assert.Equal('F', user["gender"]);
		Assert.Equal("1990", user["birth_year"]);
		Assert.Equal("0", user["friend_count"]);
		Assert.Equal("ios", user["ios_id"]);
		Assert.Equal("Android", user["platform"]);
		Assert.Equal("", user["androidadid"]);
	}

	[Fact]
	public void GAUserWithNothingSetQueuesNothing()
	{
		GA_Queue.Items.Clear();
		// Unknown gender with every other field null or zero queues no entry, in either overload.
		new GA_User().NewUser(GA_User.Gender.Unknown, 0, null);
		new GA_User().NewUser(GA_User.Gender.Unknown, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
		Assert.Empty(GA_Queue.Items);
	}
}
