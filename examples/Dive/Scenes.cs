// The host's part of the scenes: builds in code what each scene of the game would hold, with blank
// placeholders for art and sound. No game logic: the game's scripts do all of it.
using System.Collections.Generic;
using System.Reflection;
using QualaVik;
using UnityEngine;

public static class Scenes
{
	public const string Splash = "TorvavanLoadScreen";
	public const string Menu = "DJPO_MainMenuBiteyShark";
	public const string Loading = "DJPO_LoadingScreen";
	public const string LoadingBack = "DJPO_LoadingBackToMainMenu";
	/// <summary>
	/// Both dive scenes share BuildDive, and the Loading scene's LoadThisLevel is handed the whole
	/// array.
	/// </summary>
	public static readonly string[] Dives = { "DJPO_DiveBiteySharkJones", "DJPO_DiveBiteySharkJayne" };
	/// <summary>
	/// EnemyLayer 10 becomes the mask 1 &lt;&lt; 10 = 1024 for the powerups' destroy layers and the
	/// mermaid's convertLayer.
	/// </summary>
	public const int ShellLayer = 8, IgnoreAllLayer = 9, EnemyLayer = 10;

	// What the last built scene holds that a player would press or look at.
	public static GameObject startButton, adButton, diver, endGameButton;
	public static MainMenuCameraLocked menuCamera;
	public static readonly Dictionary<InGameMenuAction.Action, GameObject> buttons = new Dictionary<InGameMenuAction.Action, GameObject>();

	/// <summary>
	/// Layers are named before any scene builds, since BuildDive passes the names "IgnoreAll" and
	/// "Shell" as strings that have to match these numbers.
	/// </summary>
	public static void Register()
	{
		Player.Layer(ShellLayer, "Shell");
		Player.Layer(IgnoreAllLayer, "IgnoreAll");
		Player.Layer(EnemyLayer, "Enemy");
		Player.Scene(Splash, () => Go("Splash").AddComponent<TorvavanLoadScreen>());
		Player.Scene(Menu, BuildMenu);
		Player.Scene(Loading, () =>
		{
			CameraWithSound("SFX_Button");
			Go("Loading").AddComponent<LoadThisLevel>().sceneName = Dives;
		});
		foreach (string dive in Dives)
			Player.Scene(dive, BuildDive);
		Player.Scene(LoadingBack, () => Go("LoadingBack").AddComponent<CountDownLoadScene>().loadThis = Menu);
	}

	/// <summary>
	/// Position is set after parenting and, like Unity's Transform.position, is in world space, so
	/// x and y are not offsets from the parent; BuildUI repeats x = 1000 for the children it places
	/// beside the HUD.
	/// </summary>
	public static GameObject Go(string name, Transform parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0f);
		return go;
	}

	static T Add<T>(string name, Transform parent = null, float x = 0f, float y = 0f) where T : Component
	{
		return Go(name, parent, x, y).AddComponent<T>();
	}

	/// <summary>
	/// Only a CircleCollider2D takes the radius; any other collider keeps its default shape, which
	/// EnemyBlock replaces for the net's polygon.
	/// </summary>
	static T Trigger<T>(GameObject go, float radius = 0.5f) where T : Collider2D
	{
		T c = go.AddComponent<T>();
		c.isTrigger = true;
		if (c is CircleCollider2D)
			(c as CircleCollider2D).radius = radius;
		return c;
	}

	/// <summary>
	/// The object Go makes is passed to Player.Prefab, and the tag is set on the object that call
	/// returns; "Untagged" is the default.
	/// </summary>
	static GameObject Prefab(string name, string tag = "Untagged")
	{
		GameObject go = Player.Prefab(Go(name));
		go.tag = tag;
		return go;
	}

	static ParticleSystem Effect(string name) { return Prefab(name).AddComponent<ParticleSystem>(); }

	// The scene's camera, and the SoundManagerInit that attaches to it with one blank clip a name.
	static GameObject CameraWithSound(params string[] clips)
	{
		GameObject cam = Go("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// BuildDive finds this object by the name "Sound", so the name must not change.
		SoundManagerInit sound = Add<SoundManagerInit>("Sound");
		sound.audioSourceSFX = sound.gameObject.AddComponent<AudioSource>();
		List<SoundManagerInit.Sound> sounds = new List<SoundManagerInit.Sound>();
		foreach (string clip in clips)
			sounds.Add(new SoundManagerInit.Sound { name = clip, clip = new AudioClip { name = clip } });
		sound.SFXAudio = sounds.ToArray();
		return cam;
	}

	// The powerup's trigger, and its destroy layer: the enemies'.
	static LayerMask Destroys(Component powerup)
	{
		Trigger<CircleCollider2D>(powerup.gameObject, 1.5f);
		// The trigger's radius is 1.5, and the mask returned is 1 << 10 = 1024, the enemies' layer
		// only.
		return 1 << EnemyLayer;
	}

	static void BuildMenu()
	{
		GameObject cam = CameraWithSound("SFX_Button", "SFX_Transition", "SFX_Splash");
		menuCamera = cam.AddComponent<MainMenuCameraLocked>();
		// Two locked frames: the first at the default position, the second 15 units to the right;
		// the top frame sits 10 units up.
		menuCamera.frame = new[] { new MainMenuCameraLocked.Frame(), new MainMenuCameraLocked.Frame { worldPosition = new Vector2(15f, 0f) } };
		menuCamera.topFrame.worldPosition = new Vector2(0f, 10f);
		menuCamera.store = Go("Store");
		menuCamera.disabledFeature = Go("CagePanel");
		menuCamera.armour = Go("CageArmour", menuCamera.disabledFeature.transform);
		menuCamera.normal = Go("CageNormal", menuCamera.disabledFeature.transform);
		menuCamera.used = Go("CageUsed", menuCamera.disabledFeature.transform);
		menuCamera.none = Go("CageNone", menuCamera.disabledFeature.transform);
		// MenuButton reads menuCamera, so the camera must be set above; adButton's tag is set
		// afterwards because MenuButton sets no tag.
		startButton = MenuButton(MainMenuAction.Action.START_BITEY_SHARKJONES);
		adButton = MenuButton(MainMenuAction.Action.SHARK_CAGE);
		adButton.tag = "AD_Button";
	}

	static GameObject MenuButton(MainMenuAction.Action action)
	{
		MainMenuAction button = Add<MainMenuAction>(action.ToString(), null, 0f, -3f);
		button.actionOnClick = action;
		button.mmcl = menuCamera;
		return button.gameObject;
	}

	static void BuildDive()
	{
		GameObject cam = CameraWithSound("SFX_Button", "SFX_Splash", "SFX_Shell", "SFX_Bubble", "SFX_Hurt", "SFX_Crab", "SFX_Drown", "SFX_DrownJayne", "SFX_ShellNet", "SFX_Shock",
			"SFX_MineExplode", "SFX_MineExplodeMega", "Jelly", "SFX_Swipe", "AirLarge", "ShellNet");
		CameraFollow follow = cam.AddComponent<CameraFollow>();
		follow.cameraOffset = new Vector3(0f, -2f, -10f);
		// The Sound object that CameraWithSound just made gets the air indicator as a child source
		// with its own blank clip.
		SoundManagerInit sound = GameObject.Find("Sound").GetComponent<SoundManagerInit>();
		sound.BGM_airIndicator = Go("AirIndicator", sound.transform).AddComponent<AudioSource>();
		sound.BGM_airIndicator.clip = new AudioClip { name = "BGM_AirIndicator" };

		// The UI is built before the diver because the mermaid UI and the countdown are parented
		// under it.
		UI ui = BuildUI();

		diver = Go("Divey");
		diver.tag = "Player";
		diver.AddComponent<Animator>();
		diver.AddComponent<SpriteRenderer>();
		DiveyController dc = diver.AddComponent<DiveyController>();
		dc.GetComponent<Rigidbody2D>().gravityScale = 0f;
		dc.data.divey = diver;
		dc.airBrakeCoolDown = 2f;
		dc.settings.airBrakeFX = Effect("FX_AirBrake");
		follow.target = diver.transform;

		EventHandler events = diver.GetComponent<EventHandler>();
		events.diveyController = dc;
		events.settings.FX_Death = events.settings.FX_DeathUrchin = Effect("FX_Death");
		events.settings.shellNet.FX_Sparkle = Effect("FX_Sparkle");
		events.settings.mine.FX_MineExplode = Effect("FX_MineExplode");
		events.settings.mine2.FX_MineExplodeMega = Effect("FX_MineExplodeMega");
		events.settings.nautilus.setLayerAfterCollide = "IgnoreAll";
		events.stickies.stickiesDuration = 5f;
		// Three points stick to the diver: left (-0.5, 0), right (0.5, 0) and above (0, 0.5); they
		// are world positions and equal offsets only because the diver is still at the origin
		// here.
		events.stickies.stickPosition = new[] { Go("Stick0", diver.transform, -0.5f).transform, Go("Stick1", diver.transform, 0.5f).transform, Go("Stick2", diver.transform, 0f, 0.5f).transform };
		events.expelShell.shell = Prefab("ExpelledShell", "Shell-Nautilus").transform;
		// The expelled shell's trigger has radius 0.2; its layers are set next by name.
		Trigger<CircleCollider2D>(events.expelShell.shell.gameObject, 0.2f);
		events.expelShell.layerDuringExpel = "IgnoreAll";
		events.expelShell.layerAfterExpel = "Shell";
		Mermaid mermaid = events.powerup.mermaidPower.mermaid = Add<Mermaid>("Mermaid", diver.transform);
		mermaid.convertLayer = 1 << EnemyLayer;
		// Each public field of Mermaid.ShellFormation gets its own prefab, named after the field
		// plus "Shells", tagged Shell on ShellLayer with a trigger; a field added there gets one
		// too, and it must take a Transform or SetValue throws.
		foreach (FieldInfo formation in typeof(Mermaid.ShellFormation).GetFields())
			formation.SetValue(mermaid.shellFormation, Pickup(Prefab(formation.Name + "Shells"), "Shell", ShellLayer).transform);
		events.powerup.mermaidPower.displayMermaidUI = Go("MermaidUI", ui.transform);
		DivingBell bell = events.powerup.divingBellPower.divingBell = Add<DivingBell>("DivingBell", diver.transform);
		// Each powerup gets a 1.5-radius trigger through Destroys and the enemy mask as its
		// destroyLayer.
		bell.destroyLayer = Destroys(bell);
		DepthCharge charge = events.powerup.depthChargePower.depthCharge = Add<DepthCharge>("DepthCharge", diver.transform);
		charge.destroyLayer = Destroys(charge);
		events.powerup.dolphinPower.dolphin = Dolphin("Dolphin");
		// The ichty power uses a second Dolphin object named "Ichty".
		events.powerup.ichtyPower.dolphin = Dolphin("Ichty");

		DiveyUpgradeSettings dus = diver.AddComponent<DiveyUpgradeSettings>();
		dus.Upgrades_LRMovement = new[] { 6f, 8f };
		dus.Upgrades_TerminalVelocityDown = new[] { -10f, -14f };
		dus.Upgrades_AirBurnRate = new[] { 0.5f, 0.4f };
		dus.Upgrades_ShellRadius = new[] { 2f, 3f };
		dus.Upgrades_LightAndDark = new[] { 10f, 14f };
		// The L0 curve runs straight from -10 at 0 to 2 at 1, so it gives -4 at 0.5; L1 starts at
		// -14 and gives -6 at 0.5.
		dus.Upgrades_DivingCurve_L0 = AnimationCurve.Linear(0f, -10f, 1f, 2f);
		dus.Upgrades_DivingCurve_L1 = AnimationCurve.Linear(0f, -14f, 1f, 2f);
		DiveyUpgrade upgrade = diver.AddComponent<DiveyUpgrade>();
		upgrade.dus = dus;
		upgrade.dc = dc;
		upgrade.sm = diver.AddComponent<ShellMagnet>();
		upgrade.lad = diver.AddComponent<LightAndDark>();
		upgrade.lad.pointLight = Add<Light>("Light", diver.transform);
		upgrade.lad.darknessColor = new Color(0f, 0f, 0.1f, 0.8f);
		// The switch and the upgrade share one LightAndDark component.
		diver.AddComponent<LightAndDarkSwitch>().lightAndDark = upgrade.lad;
		events.diveyUpgrade = upgrade;

		GameObject cage = Go("SharkCage", diver.transform);
		cage.tag = "SharkCage";
		// The scene starts with only the armoured parts shown.
		foreach (string part in new[] { "DiveyCageFrontGood", "DiveyCageBackGood", "DiveyCageFrontBroken", "DiveyCageBackBroken", "DiveyCageFrontArmoured", "DiveyCageBackArmoured" })
			Go(part, cage.transform).AddComponent<SpriteRenderer>().enabled = part.EndsWith("Armoured");

		CountdownStartGame countdown = Add<CountdownStartGame>("Countdown", ui.transform);
		countdown.display = Go("CountdownText", ui.transform).AddComponent<TextMesh>();
		countdown.dc = dc;

		// buttons is static, so it is emptied before this scene's buttons are added.
		buttons.Clear();
		// One button per value of InGameMenuAction.Action, each wired to this scene's
		// EventHandler; Program presses the END_GAME one when the diver dies.
		foreach (InGameMenuAction.Action action in System.Enum.GetValues(typeof(InGameMenuAction.Action)))
		{
			InGameMenuAction button = Add<InGameMenuAction>(action.ToString(), ui.transform);
			button.actionOnClick = action;
			button.eventHandler = events;
			buttons[action] = button.gameObject;
		}
		endGameButton = buttons[InGameMenuAction.Action.END_GAME];

		// BuildCycle comes last because the cycle's threshold targets diver, which is set above.
		BuildCycle();
	}

	/// <summary>
	/// Reads the static diver, so it only works after BuildDive has set it; each dolphin gets Left,
	/// Right and Center children and a 1.5-radius trigger.
	/// </summary>
	static Dolphin Dolphin(string name)
	{
		Dolphin dolphin = Add<Dolphin>(name, diver.transform);
		dolphin.destroyLayer = Destroys(dolphin);
		dolphin.left = Go("Left", dolphin.transform);
		dolphin.right = Go("Right", dolphin.transform);
		dolphin.center = Go("Center", dolphin.transform);
		return dolphin;
	}

	// The HUD stands far off to the side, so its bank collider meets only the shells sent to it.
	static UI BuildUI()
	{
		UI ui = Add<UI>("UI", null, 1000f);
		Transform t = ui.transform;
		ui.gameObject.AddComponent<Animation>();
		ui.bubbleUI = Add<BubbleUI>("Bubbles", t, 1000f, 5f);
		ui.bubbleUI.bubble = Prefab("Bubble");
		ui.shellText = Add<TextMesh>("ShellText", t);
		ui.shellInBankText = Add<TextMesh>("BankText", t);
		ui.depthText = Add<TextMesh>("DepthText", t);
		ui.timeText = Add<TextMesh>("TimeText", t);
		ui.lifeText = Add<TextMesh>("LifeText", t);
		// ShellStart at (1000, -5) and the bank at (1005, -5) are 5 units apart, the path the bank
		// shell moves along at transferSpeed 20.
		ui.startPosition = Go("ShellStart", t, 1000f, -5f).transform;
		GameObject bankShell = Prefab("BankShell");
		Trigger<CircleCollider2D>(bankShell, 0.2f);
		ui.bankShell = bankShell.AddComponent<MoveToward>();
		ui.transferSpeed = 20f;
		ui.transferDelay = 0.1f;
		// The bank's trigger keeps Trigger's default radius of 0.5, against 0.2 for the bank
		// shell.
		ui.bankCollider = Add<BankCollider>("Bank", t, 1005f, -5f);
		Trigger<CircleCollider2D>(ui.bankCollider.gameObject);
		ui.stickyCrab = Go("StickyCrab", t).transform;
		ui.point0 = Go("Point0", t).transform;
		ui.point1 = Go("Point1", t).transform;
		ui.floatingBar = Go("FloatingBar", t).transform;
		ui.p0 = Go("P0", t).transform;
		ui.p1 = Go("P1", t).transform;
		ui.pauseMenu = Go("PauseMenu", t).transform;
		ui.endGameMenu = Go("EndGameMenu", t).transform;
		// Program reads these two texts as the end menu once the diver is out of air.
		ui.txt_shellInBank = Add<TextMesh>("EndBankText", ui.endGameMenu);
		ui.txt_continue = Add<TextMesh>("ContinueText", ui.endGameMenu);
		return ui;
	}

	static void BuildCycle()
	{
		Cycle cycle = Add<Cycle>("Cycle");
		cycle.threshold.target = diver;

		GenTree tree = Add<GenTree>("GenTree");
		// Node 0 holds the shell block and leads to node 1, the enemy block, which leads back to
		// 0, so the blocks alternate shell, enemy, shell.
		tree.save = new[] { Node(0, ShellBlock(), 1), Node(1, EnemyBlock(), 0) };
		// A single tree covers all depths before 100000.
		cycle.generation.treeByDepth = new[] { new Cycle.Generation.TreeByDepth { before = 100000f, tree = tree } };

		PolyMeshDivey wall = Prefab("Wall").AddComponent<PolyMeshDivey>();
		cycle.terrain.polyMeshDivey = wall;
		// Both walls share one Material object, and both edges share one PathMesh prefab.
		cycle.terrain.wallLeft.material = cycle.terrain.wallRight.material = new Material { name = "Rock" };
		cycle.terrain.edgeLeft.pathMesh = cycle.terrain.edgeRight.pathMesh = Prefab("Edge").AddComponent<PathMesh>();
		Cycle.DiveyTerrain.Deco.DecoPiece rock = new Cycle.DiveyTerrain.Deco.DecoPiece { spawnThis = Prefab("Coral").transform, objectHeight = 2f, zDepth = 1f };
		// The one coral DecoPiece is shared by both sides, which differ only in their x range: -8
		// to -6 on the left, 6 to 8 on the right.
		foreach (Cycle.DiveyTerrain.Deco deco in new[] { cycle.terrain.decoLeft, cycle.terrain.decoRight })
		{
			deco.decoPieces = new[] { rock };
			deco.minDistanceBetweenDeco = 3f;
			deco.maxDistanceBetweenDeco = 8f;
			deco.scaleVariation = 0.2f;
		}
		cycle.terrain.decoLeft.minPositionOnXAxis = -8f;
		cycle.terrain.decoLeft.maxPositionOnXAxis = -6f;
		cycle.terrain.decoRight.minPositionOnXAxis = 6f;
		cycle.terrain.decoRight.maxPositionOnXAxis = 8f;
	}

	static GenTree.Node Node(int id, GameObject prefab, int next)
	{
		// Each node has a single leaf of weight 1, so its next node is fixed.
		return new GenTree.Node { nodeID = id, prefab = prefab, branch = new[] { new GenTree.Leaf { nodeID = next, weight = 1 } } };
	}

	static GameObject Block(string name)
	{
		GameObject block = Prefab(name);
		// Every block, whether shell or enemy, is scaled 10 by 20 by 1.
		block.AddComponent<WorldBlock>().scale = new Vector3(10f, 20f, 1f);
		return block;
	}

	static GameObject Pickup(GameObject go, string tag, int layer = 0)
	{
		go.tag = tag;
		go.layer = layer;
		Trigger<CircleCollider2D>(go);
		return go;
	}

	/// <summary>
	/// The child is named after its tag and placed at world (x, y); the block is at the origin when
	/// built, so these act as offsets within it.
	/// </summary>
	static GameObject Pickup(GameObject block, string tag, float x, float y, int layer = 0)
	{
		return Pickup(Go(tag, block.transform, x, y), tag, layer);
	}

	static GameObject ShellBlock()
	{
		GameObject block = Block("ShellBlock");
		for (int i = 0; i < 4; i++)
			Pickup(block, "Shell", -2f + i * 1.3f, -4f - i * 3f, ShellLayer);
		// The air bubble stays on the default layer 0 and carries 1 of air.
		Pickup(block, "AirBubble", 0.5f, -16f).AddComponent<Bubble>().air = 1f;
		return block;
	}

	static GameObject EnemyBlock()
	{
		GameObject block = Block("EnemyBlock");
		// The crab goes on EnemyLayer, the layer that the powerups' 1024 mask names.
		GameObject crab = Pickup(block, "Crab", 3.5f, -6f, EnemyLayer);
		crab.AddComponent<EnemyActivateAnim>();
		GameObject net = Go("Shell Net", block.transform, 0f, -12f);
		net.tag = "Shell Net";
		// The net's polygon replaces the collider's default points with a rectangle 10 wide and 1
		// high around (0, -12).
		Trigger<PolygonCollider2D>(net).points = new[] { new Vector2(-5f, -0.5f), new Vector2(5f, -0.5f), new Vector2(5f, 0.5f), new Vector2(-5f, 0.5f) };
		UncertaintySpawner spawner = Add<UncertaintySpawner>("Spawner", block.transform, -1f, -17f);
		// The spawner's object is its own shell prefab, outside the block.
		spawner.uncertainObject = Pickup(Prefab("SpawnedShell"), "Shell", ShellLayer);
		return block;
	}
}
