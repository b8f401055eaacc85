using QualaVik;
using UnityEngine;
using Xunit;

public class DiveTests : EngineTest
{
	// An enemy or pickup of the given tag, its trigger overlapping the diver (offset by x, y).
	static GameObject Touching(string tag, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(tag);
		go.tag = tag;
		go.AddComponent<CircleCollider2D>().isTrigger = true;
		go.AddComponent<EnemyActivateAnim>();
		// Placed relative to where the diver is at the call, so the next frame's physics step,
		// which runs after new components are woken, sees the overlap.
		go.transform.position = Scenes.diver.transform.position + new Vector3(x, y, 0f);
		return go;
	}

	static bool Activated(GameObject go)
	{
		// The Animator's isActive flag is what the tests take as the sign that an enemy or pickup
		// has reacted.
		return go.GetComponent<Animator>().GetBool("isActive");
	}

	static T Patrolling<T>(GameObject go) where T : PatrollingEnemy
	{
		T enemy = go.AddComponent<T>();
		// The patrol sits on its own object, not a child of the enemy, and is linked both ways, so
		// the tests can check that it is disabled or destroyed on its own.
		enemy.backAndForth = new GameObject("Patrol").AddComponent<BackAndForthV2>();
		enemy.backAndForth.patrollingEnemy = enemy;
		return enemy;
	}

	static void Click(InGameMenuAction.Action action)
	{
		// Player.Frame sends OnMouseDown to clicked objects only while it runs and clears them at
		// the frame's end, so the click needs the frame below, and an inactive button gets
		// nothing.
		Player.Click(Scenes.buttons[action]);
		Frames(1);
	}

	[Fact]
	public void J1_DiveCountsDownSinksSteersBurnsAirAndDiesWithEndMenu()
	{
		// Load runs one frame and Frames(10) runs ten more, so the countdown text is read after 11
		// frames, about 0.18 s.
		GameDataManager.instance.sharkCage = 2;
		Load(Scenes.Dives[0]);
		Frames(10);
		DiveyController dc = Scenes.diver.GetComponent<DiveyController>();
		EventHandler events = dc.GetComponent<EventHandler>();
		Assert.False(dc.enabled);
		Assert.Equal("2.8", GameObject.Find("CountdownText").GetComponent<TextMesh>().text);
		// 180 more frames, 3 s, end the countdown, enable the controller and remove the countdown
		// object.
		Frames(180);
		Assert.True(dc.enabled);
		Assert.Null(GameObject.Find("Countdown"));

		Vector3 start = Scenes.diver.transform.position;
		Player.Axis("Horizontal", 1f);
		// Steering right for 30 frames, 0.5 s, must carry the diver more than 2.5 units, an
		// average above 5 units per second, while it also sinks.
		Frames(30);
		Vector3 at = Scenes.diver.transform.position;
		Assert.True(at.x > start.x + 2.5f);
		Assert.True(at.y < start.y);
		// The dive speed is expected to be linear in the air fraction: -10 when empty, 2 when
		// full. Half the air gives -10 + 12 * 0.5 = -4.
		Assert.Equal(-10f + 12f * dc.settings.air / dc.settings.airMax, dc.settings.diveSpeed, 3);
		Assert.Equal(dc.data.depth.ToString("F0") + " M", UI.instance.depthText.text);
		// The seconds use the "00.#" format, so 3.4 s shows as "0:03.4 Sec".
		Assert.Equal("0:" + dc.data.timeLapsed.ToString("00.#") + " Sec", UI.instance.timeText.text);
		Assert.Equal("2", UI.instance.lifeText.text);
		Assert.Equal(dc.settings.air / dc.settings.airMax, UI.instance.bubbleUI.percent, 4);
		// The camera is expected at a fixed offset from the diver, 2 units lower and 10 units
		// toward negative z, exactly in the same frame.
		Assert.Equal(at + new Vector3(0f, -2f, -10f), Camera.main.transform.position);

		Player.Axis("Horizontal", 0f);
		// Capped at 1500 frames, 25 s, so a dive that never ends fails the assert below instead of
		// looping forever.
		for (int i = 0; i < 1500 && !events.IsDead; i++)
			Frames(1);
		Assert.True(events.IsDead);
		Assert.False(dc.enabled);
		Vector3 died = Scenes.diver.transform.position;
		// After death, 30 more frames must leave the diver where it died.
		Frames(30);
		Assert.Equal(died, Scenes.diver.transform.position);
		Assert.Equal(PlayerPrefsX.Float["GameDuration"], dc.data.timeLapsed);
		Assert.True(dc.GetComponent<Animator>().GetBool("DeathSuit"));
		Assert.Equal(dc.data.depth, GameDataManager.instance.MaximumDepthAchieved);
		Assert.Equal(dc.data.depth, PlayerPrefsX.Float["LastGameDepth"]);
		Assert.True(UI.instance.endGameMenu.gameObject.activeSelf);
		Assert.Equal("Bank :0", UI.instance.txt_shellInBank.text);
		// Clear empties PlayerPrefs, so the bank starts at 0 and the first continue fee is 50.
		Assert.Equal("Continue? (50 shells)", UI.instance.txt_continue.text);
	}

	[Fact]
	public void J3_HarmfulEnemiesTakeAirLifeAndShellsOrKill()
	{
		EventHandler events = Dive();
		DiveyController dc = events.diveyController;
		float air = dc.settings.air;
		GameObject crab = Touching("Crab");
		Frames(1);
		// One air for the crab hit plus one frame of burning; at a burn rate of 0.5 per second
		// that is 1 + 0.5 / 60, about 1.0083.
		Assert.Equal(air - 1f - dc.settings.airBurnRate * Dt, dc.settings.air, 4);
		Assert.True(Activated(crab));

		Shark shark = Patrolling<Shark>(Touching("Shark"));
		// As a prefab the source never wakes and is not in the scene, so GameObject.Find can match
		// only the spawned FX_Bite(Clone).
		shark.FX_bite = Player.Prefab(new GameObject("FX_Bite")).AddComponent<ParticleSystem>();
		shark.FX_bite_spawnPosition = shark.transform;
		Frames(1);
		// The shark takes one life, from the 2 shown at the start of the dive.
		Assert.Equal(1, dc.settings.life);
		Assert.Equal("1", UI.instance.lifeText.text);
		Assert.True(dc.GetComponent<Animator>().GetBool("HurtSuit"));
		Assert.False(shark.backAndForth.enabled);
		Assert.NotNull(GameObject.Find("FX_Bite(Clone)"));
		Assert.True(Activated(shark.gameObject));
		float x = shark.transform.position.x;
		shark.SendMessage("StartEscaping");
		Frames(1);
		// One frame after StartEscaping, the shark is expected to move along +x by escapeSpeed per
		// second.
		Assert.Equal(x + shark.escapeSpeed * Dt, shark.transform.position.x, 4);

		// With 4 shells, the nautilus hit must leave "2".
		dc.data.shellCount = 4;
		GameObject spawner = new GameObject("Spawner");
		Nautilus nautilus = Patrolling<Nautilus>(Touching("Nautilus", 0f, -0.8f));
		// A parent is given so the test can check that the hit detaches the nautilus.
		nautilus.transform.parent = spawner.transform;
		nautilus.escapeSpeed = 2f;
		GameObject patrol = nautilus.backAndForth.gameObject;
		patrol.transform.position = nautilus.transform.position;
		Frames(1);
		Assert.Equal(events.settings.nautilus.SetTerminalUp, dc.settings.moveDirection.y);
		Assert.Equal(0f, dc.settings.LRMovementFactor);
		Assert.Equal("2", UI.instance.shellText.text);
		Assert.Null(nautilus.transform.parent);
		// A destroyed object converts to false, so this checks that the patrol object was
		// destroyed by the hit.
		Assert.False(patrol);
		Assert.Equal(Scenes.IgnoreAllLayer, nautilus.gameObject.layer);
		// 125 frames, about 2.08 s, later an expelled shell flies back toward the nautilus and
		// steering has returned.
		Frames(125);
		GameObject shell = GameObject.Find("ExpelledShell(Clone)");
		Assert.Equal(nautilus.transform, shell.GetComponent<MoveToward>().target);
		Assert.Equal(Scenes.ShellLayer, shell.layer);
		Assert.Equal(1f, dc.settings.LRMovementFactor);
		// Both shells fly back to the nautilus, which eats them.
		Frames(200);
		Assert.True(nautilus);
		Assert.Null(GameObject.Find("ExpelledShell(Clone)"));

		// Death as the second character.
		GameDataManager.instance.playerSelection = 1;
		// The urchin and the mega mine touch in the same frame.
		Touching("Urchin");
		GameObject mine = Touching("Mega Mine");
		Frames(1);
		Assert.True(events.IsDead);
		Assert.Equal(0f, dc.settings.air);
		Assert.NotNull(GameObject.Find("FX_Death(Clone)"));
		Assert.False(mine);
		Assert.NotNull(GameObject.Find("FX_MineExplodeMega(Clone)"));
		// The drowning sound matches the second character, set by playerSelection above.
		Assert.Equal("SFX_DrownJayne", SFX.instance.soundSource.clip.name);
	}

	[Fact]
	public void J4_StunningEnemiesStunBounceTowAndReverseSteering()
	{
		EventHandler events = Dive();
		DiveyController dc = events.diveyController;
		Animator animator = dc.GetComponent<Animator>();
		float air = dc.settings.air;
		GameObject ray = Touching("Sting Ray");
		Frames(1);
		// The same cost as the crab: one air plus one frame of burning.
		Assert.Equal(air - 1f - dc.settings.airBurnRate * Dt, dc.settings.air, 4);
		Assert.Equal(0f, dc.settings.LRMovementFactor);
		Assert.Equal(0f, dc.settings.UDMovementFactor);
		Assert.True(animator.GetBool("Shock"));
		// By 15 frames in all, 0.25 s, both movement factors and the Shock flag are back.
		Frames(14);
		Assert.Equal(1f, dc.settings.LRMovementFactor);
		Assert.Equal(1f, dc.settings.UDMovementFactor);
		Assert.False(animator.GetBool("Shock"));
		Assert.True(Activated(ray));

		// Placed 0.8 below the diver; the expected result is an upward push to the turtle's
		// SetTerminalUp and a short stop of sideways steering.
		GameObject turtle = Touching("Turtle", 0f, -0.8f);
		Frames(1);
		Assert.Equal(events.settings.turtle.SetTerminalUp, dc.settings.moveDirection.y);
		Assert.Equal(0f, dc.settings.LRMovementFactor);
		Assert.True(Activated(turtle));
		Frames(14);
		Assert.Equal(1f, dc.settings.LRMovementFactor);

		GameObject squid = Touching("Squid");
		// Turning by -90 degrees about z points the squid's up vector along +x, the direction in
		// which the tow is expected to carry the diver.
		squid.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
		Vector3 from = squid.transform.position;
		Frames(1);
		Assert.Equal(squid.transform, Scenes.diver.transform.parent);
		Frames(32);
		Assert.False(squid);
		Assert.Null(Scenes.diver.transform.parent);
		// After 33 frames the tow is over: the squid is gone, the diver is unparented about 10
		// units to the right of the squid's start, and the squid's thrust is left in
		// moveDirection.x.
		Assert.Equal(from.x + 10f, Scenes.diver.transform.position.x, 0);
		Assert.Equal(events.settings.squid.thrustSpeed, dc.settings.moveDirection.x, 3);

		// A 1 s ease-out, so the return from reversed steering can be timed below.
		events.settings.blowfish.easeOut = 1f;
		Player.Axis("Horizontal", 1f);
		GameObject blowfish = Touching("Blowfish");
		Frames(32);
		Assert.False(blowfish);
		// After 32 frames steering is reversed, so holding right moves the diver left on the next
		// frame.
		Assert.Equal(-1f, dc.settings.LRMovementFactor, 3);
		float x = Scenes.diver.transform.position.x;
		Frames(1);
		Assert.True(Scenes.diver.transform.position.x < x);
		// 2 s of reversed steering, then half of the 1 s ease back
		Frames(117);
		Assert.Equal(-0.5f, dc.settings.LRMovementFactor, 1);
		// 185 frames since the blowfish touch, about 3.08 s, is past 2 s of reversal plus the 1 s
		// ease, so steering is back to 1.
		Frames(35);
		Assert.Equal(1f, dc.settings.LRMovementFactor, 3);
	}

	[Fact]
	public void J5_StickiesClingStunBurnAirThenExpireAndDriftAway()
	{
		EventHandler events = Dive();
		DiveyController dc = events.diveyController;
		// Shortened times, so the sticking phase fits into a few hundred frames.
		events.stickies.stickiesDuration = 2f;
		events.stickies.removeTime = 1f;
		GameObject jelly = Touching("Sticky Jellyfish");
		GameObject crab = Touching("Sticky Crab");
		Frames(1);
		// The stickies take the stick positions in touch order, and the crab is snapped onto its
		// slot. Its layer ignores all, but its collider stays on.
		Assert.Equal(events.stickies.stickPosition[0], jelly.transform.parent);
		Assert.Equal(events.stickies.stickPosition[1], crab.transform.parent);
		Assert.Equal(Vector3.zero, crab.transform.localPosition);
		Assert.Equal(Scenes.IgnoreAllLayer, crab.layer);
		Assert.True(crab.GetComponent<Collider2D>().enabled);
		Assert.True(UI.instance.stickyCrab.gameObject.activeSelf);

		float air = dc.settings.air;
		Frames(30);
		// Over 30 frames, 0.5 s, air burns at the base rate plus the stickies' extra rate.
		Assert.Equal(air - 30 * Dt * (dc.settings.airBurnRate + events.stickies.additionalAirBurn), dc.settings.air, 3);
		Assert.Equal(1f, dc.settings.LRMovementFactor);
		Frames(32);
		// By 63 frames, 1.05 s, the stickies have stunned the diver. By 71 frames the diver is
		// free again.
		Assert.Equal(0f, dc.settings.LRMovementFactor);
		Assert.True(dc.GetComponent<Animator>().GetBool("Shock"));
		Frames(8);
		Assert.Equal(1f, dc.settings.LRMovementFactor);

		// 127 frames, about 2.12 s, is past the 2 s stickiesDuration, so both stickies are
		// detached and the crab icon is hidden.
		Frames(56);
		Assert.Null(jelly.transform.parent);
		Assert.Null(crab.transform.parent);
		Assert.False(UI.instance.stickyCrab.gameObject.activeSelf);
		Assert.False(Activated(jelly));
		// After Kill, the jelly is gone by the second frame, while the loose crab keeps moving
		// from frame to frame.
		jelly.GetComponent<EnemyActivateAnim>().SendMessage("Kill");
		Frames(1);
		Vector3 at = crab.transform.position;
		Frames(1);
		Assert.False(jelly);
		Assert.NotEqual(at, crab.transform.position);
		Frames(75);
		Assert.True(Activated(crab));
		// 75 frames later the crab is active again and has drifted more than 2 units from the
		// diver.
		Assert.True(Vector3.Distance(crab.transform.position, Scenes.diver.transform.position) > 2f);
	}

	[Fact]
	public void J7_PowerupsMermaidConvertsDolphinHidesDepthChargeClears()
	{
		EventHandler events = Dive();
		DiveyController dc = events.diveyController;
		EventHandler.Powerup powerup = events.powerup;
		GameObject crab = Touching("Crab", 1.5f);
		crab.layer = Scenes.EnemyLayer;
		// The crab is 1.5 units off with a 0.1 radius, so it never touches the diver and only the
		// mermaid can remove it.
		crab.GetComponent<CircleCollider2D>().radius = 0.1f;
		Touching("Powerup-Mermaid");
		Frames(2);
		Assert.Equal(0f, dc.settings.airBurnRate);
		Assert.True(powerup.mermaidPower.displayMermaidUI.activeSelf);
		// The mermaid turns enemy-layer crabs into shells, so the crab is destroyed and a
		// crabShells clone appears.
		Assert.False(crab);
		Assert.NotNull(GameObject.Find("crabShells(Clone)"));
		Assert.Equal(0f, dc.settings.UDMovementFactor);
		Frames(8);
		Assert.Equal(1f, dc.settings.UDMovementFactor);

		// Steering left while the dolphin starts, so its left-facing sprite must be the one shown.
		Player.Axis("Horizontal", -1f);
		Touching("Powerup-Dolphin");
		Frames(2);
		Assert.False(powerup.mermaidPower.mermaid.gameObject.activeSelf);
		Assert.Equal(0.5f, dc.settings.airBurnRate);
		Assert.False(dc.GetComponent<SpriteRenderer>().enabled);
		// 6 is the base sideways speed, which the depth charge restores below.
		Assert.Equal(6f * powerup.dolphinPower.LRMoveIncrease, dc.settings.LRMoveSpeed, 4);
		Assert.Equal(-powerup.dolphinPower.diveSpeed, dc.settings.moveDirection.y);
		Assert.True(powerup.dolphinPower.dolphin.left.activeSelf);
		Assert.False(powerup.dolphinPower.dolphin.center.activeSelf);

		GameObject rock = Touching("Rock", 1f, -1f);
		rock.layer = Scenes.EnemyLayer;
		rock.GetComponent<CircleCollider2D>().radius = 0.1f;
		// The rock is placed and sized like the crab above, so only the depth charge can clear it.
		Touching("Powerup-DepthCharge");
		Frames(2);
		Assert.False(rock);
		Assert.True(dc.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(6f, dc.settings.LRMoveSpeed);
		Assert.Equal(0.5f, dc.settings.LRMovementFactor);
		Assert.Equal(-powerup.depthChargePower.diveSpeed, dc.settings.moveDirection.y);
	}

	[Fact]
	public void J8_AirBrakeBySpaceAndButtonPushesUp()
	{
		// 340 frames after loading, well past the countdown, so the diver is already sinking.
		EventHandler events = Dive(340);
		DiveyController dc = events.diveyController;
		Assert.True(dc.settings.moveDirection.y < 0f);
		Player.Key(KeyCode.Space);
		Frames(1);
		// The Space key gives exactly 2 in the same frame.
		Assert.Equal(2f, dc.settings.moveDirection.y);
		Assert.NotNull(GameObject.Find("FX_AirBrake(Clone)"));
		Frames(125);
		Assert.True(dc.settings.moveDirection.y < 0f);
		Click(InGameMenuAction.Action.AIR_BRAKE);
		// The button's OnMouseDown runs before Update in Player.Frame, so that frame's sinking
		// step is added on top of the 2.
		Assert.Equal(2f + dc.settings.diveSpeed * Dt, dc.settings.moveDirection.y, 4);
	}

	[Fact]
	public void J9_InGameMenuPausesResumesContinuesForFeeAndEnds()
	{
		GameDataManager.instance.ShellInBank = 120;
		EventHandler events = Dive();
		DiveyController dc = events.diveyController;
		Click(InGameMenuAction.Action.PAUSE);
		// Player.Frame multiplies deltaTime by timeScale, so at 0 no time passes and the 30 frames
		// below move nothing.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(UI.instance.pauseMenu.gameObject.activeSelf);
		Vector3 at = Scenes.diver.transform.position;
		Frames(30);
		Assert.Equal(at, Scenes.diver.transform.position);
		Click(InGameMenuAction.Action.RESUME);
		// The resume click's own frame computed its deltaTime at scale 0 when it started, so one
		// more frame is needed before the diver moves.
		Frames(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(UI.instance.pauseMenu.gameObject.activeSelf);
		Assert.NotEqual(at, Scenes.diver.transform.position);
		Player.Key(KeyCode.Escape);
		Frames(1);
		Assert.Equal(0f, Time.timeScale);
		Click(InGameMenuAction.Action.RESUME);

		Touching("Urchin");
		Frames(1);
		Assert.True(events.IsDead);
		Assert.Equal("Bank :120", UI.instance.txt_shellInBank.text);
		// The click's frame also runs Update, which explains the one frame of burning from
		// airStart below.
		Click(InGameMenuAction.Action.CONTINUE);
		Assert.False(events.IsDead);
		Assert.True(dc.enabled);
		Assert.False(UI.instance.endGameMenu.gameObject.activeSelf);
		Assert.Equal(dc.settings.airStart - dc.settings.airBurnRate * Dt, dc.settings.air, 4);
		// 120 - 50 = 70 left in the bank, and the next fee rises to 100.
		Assert.Equal(70, GameDataManager.instance.ShellInBank);
		Assert.Equal(100, GameDataManager.instance.ContinueFee);
		Assert.Equal("70", UI.instance.shellInBankText.text);

		Click(InGameMenuAction.Action.END_GAME);
		// The level change happens at the end of the click's frame, when Player.Frame runs the
		// pending load.
		Assert.Equal(Scenes.LoadingBack, Application.loadedLevelName);
	}

	[Fact]
	public void ContinueWithTooFewShellsChangesNothing()
	{
		// One shell short of the first fee of 50.
		GameDataManager.instance.ShellInBank = 49;
		EventHandler events = Dive();
		Touching("Urchin");
		Frames(1);
		Click(InGameMenuAction.Action.CONTINUE);
		Assert.True(events.IsDead);
		Assert.False(events.diveyController.enabled);
		Assert.Equal(49, GameDataManager.instance.ShellInBank);
		Assert.Equal(50, GameDataManager.instance.ContinueFee);
		Assert.True(UI.instance.endGameMenu.gameObject.activeSelf);
	}

	[Fact]
	public void ThirdStickyUrchinKills()
	{
		EventHandler events = Dive();
		Touching("Sticky Urchin");
		Touching("Sticky Urchin");
		// Two sticky urchins in one frame are not yet fatal.
		Frames(1);
		Assert.False(events.IsDead);
		Touching("Sticky Urchin");
		Frames(1);
		Assert.True(events.IsDead);
		Assert.Equal(0f, events.diveyController.settings.air);
		Assert.True(UI.instance.endGameMenu.gameObject.activeSelf);
	}

	[Fact]
	public void AirBrakeRefusesDuringCooldownAndAtOneAir()
	{
		EventHandler events = Dive(340);
		DiveyController dc = events.diveyController;
		Player.Key(KeyCode.Space);
		// 60 frames, 1 s, after the first brake, a second Space press is refused, so only one
		// sinking step is added.
		Frames(60);
		float y = dc.settings.moveDirection.y;
		Player.Key(KeyCode.Space);
		Frames(1);
		Assert.Equal(y + dc.settings.diveSpeed * Dt, dc.settings.moveDirection.y, 4);

		Frames(120);
		y = dc.settings.moveDirection.y;
		dc.settings.air = 1f;
		Click(InGameMenuAction.Action.AIR_BRAKE);
		// At one air the button is refused too. The expected value is one sinking step, held at
		// terminalVelocityDown by the Max.
		Assert.Equal(System.Math.Max(dc.settings.terminalVelocityDown, y + dc.settings.diveSpeed * Dt), dc.settings.moveDirection.y, 4);

		// In a diving bell up-down movement is off, and the button, as the key, does nothing.
		dc.settings.air = 5f;
		Touching("Powerup-DivingBell");
		Frames(1);
		y = dc.settings.moveDirection.y;
		Click(InGameMenuAction.Action.AIR_BRAKE);
		Assert.Equal(y, dc.settings.moveDirection.y);
	}

	[Fact]
	public void PowerupEndsAfterItsTimeAndRestores()
	{
		EventHandler events = Dive();
		DiveyController dc = events.diveyController;
		EventHandler.Powerup powerup = events.powerup;
		powerup.mermaidPower.duration = 1f;
		powerup.ichtyPower.duration = 1f;
		Touching("Powerup-Mermaid");
		Frames(30);
		Touching("Powerup-Mermaid");
		// 75 frames after the first mermaid, past its 1 s, the power still holds, so the second
		// pickup's time counts from its own touch; 65 frames after it, about 1.08 s, the power has
		// ended.
		Frames(45);
		Assert.Equal(0f, dc.settings.airBurnRate);
		Frames(20);
		Assert.Equal(0.5f, dc.settings.airBurnRate);
		Assert.False(powerup.mermaidPower.mermaid.gameObject.activeSelf);
		Assert.False(powerup.mermaidPower.displayMermaidUI.activeSelf);

		Touching("Powerup-Ichty");
		Frames(1);
		Assert.False(dc.GetComponent<SpriteRenderer>().enabled);
		Assert.True(powerup.ichtyPower.dolphin.gameObject.activeSelf);
		// 63 frames, 1.05 s, past the 1 s Ichty duration, the diver's sprite, speed and up-down
		// movement are restored.
		Frames(62);
		Assert.True(dc.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(6f, dc.settings.LRMoveSpeed);
		Assert.Equal(1f, dc.settings.UDMovementFactor);
		Assert.False(powerup.ichtyPower.dolphin.gameObject.activeSelf);
		Assert.False(events.IsDead);
	}

	[Fact]
	public void NewEffectRunsTheOldOnesSuddenEnd()
	{
		EventHandler events = Dive();
		DiveyController dc = events.diveyController;
		GameObject squid = Touching("Squid");
		squid.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
		Frames(10);
		GameObject jelly = Touching("Jellyfish");
		// The jellyfish touch ends the running tow at once: the diver is unparented and the squid
		// destroyed, and no squid thrust stays in moveDirection.x.
		Frames(1);
		Assert.Null(Scenes.diver.transform.parent);
		Assert.False(squid);
		Assert.Equal(0f, dc.settings.LRMovementFactor);
		Frames(32);
		Assert.Equal(1f, dc.settings.LRMovementFactor);
		Assert.Equal(0f, dc.settings.moveDirection.x);
		Assert.True(Activated(jelly));
	}
}
