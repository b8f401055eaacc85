/*
 * Exercises the dive world: shell nets, block and wall generation, chance spawners, upgrades,
 * depth lighting, enemies, scenery motion, sounds, object pools and the geometry and hashing
 * helpers. Tests either start a dive with Dive and reach its components through the returned
 * EventHandler, or build bare objects with Circle, Block and Node and step Frames. Pure helpers
 * such as Bezier, Triangulate, PathMesh and MD5Wrapper are called directly with inputs whose
 * results can be checked by hand.
 */
using System.Collections.Generic;
using System.Linq;
using QualaVik;
using UnityEngine;
using Xunit;

public class WorldTests : EngineTest
{
	/// <summary>
	/// A 2D circle collider, a trigger by default. Its layer lets tests match layer masks such as
	/// the shell layer.
	/// </summary>
	static GameObject Circle(string name, Vector3 position, float radius = 0.5f, bool trigger = true, int layer = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.layer = layer;
		CircleCollider2D c = go.AddComponent<CircleCollider2D>();
		c.radius = radius;
		c.isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// Registers the object as a prefab whose WorldBlock height sets how far the generator advances
	/// per block.
	/// </summary>
	static GameObject Block(string name, float height)
	{
		GameObject block = Player.Prefab(new GameObject(name));
		block.AddComponent<WorldBlock>().scale = new Vector3(10f, height, 1f);
		return block;
	}

	/// <summary>
	/// Each id in next becomes a leaf; with none, the node is a dead end.
	/// </summary>
	static GenTree.Node Node(int id, GameObject prefab, params int[] next)
	{
		return new GenTree.Node { nodeID = id, prefab = prefab, branch = next.Select(n => new GenTree.Leaf { nodeID = n }).ToArray() };
	}

	[Fact]
	public void J6_ShellNetUnloadsCarriedShellsIntoTheBank()
	{
		// The bank is read after Dive, so the final check counts only shells added here.
		EventHandler events = Dive();
		int banked = GameDataManager.instance.ShellInBank;
		events.diveyController.data.shellCount = 3;
		GameObject net = Circle("net", Scenes.diver.transform.position);
		net.tag = "Shell Net";
		Frames(1);
		// The net is gone and the carried count is 0 after a single frame.
		Assert.False(net);
		Assert.Equal(0, events.diveyController.data.shellCount);
		// A second net while the first net's shells still wait to fly.
		events.diveyController.data.shellCount = 2;
		Circle("net", Scenes.diver.transform.position).tag = "Shell Net";
		Frames(60);
		// Both nets' shells reach the bank: banked + 3 + 2.
		Assert.Equal(banked + 5, GameDataManager.instance.ShellInBank);
		Assert.Equal((banked + 5).ToString(), UI.instance.shellInBankText.text);
	}

	[Fact]
	public void J10_CycleStacksBlocksBelowTheDiverAndReshapesWalls()
	{
		Dive(10);
		Cycle cycle = GameObject.Find("Cycle").GetComponent<Cycle>();
		// A curve step of 1 - 0.8, whose float sum falls just short of 1.
		cycle.terrain.wallLeft.curveDetail = 0.8f;
		WorldBlock first = cycle.generation.topBlock;
		Transform firstCoral = cycle.terrain.decoLeft.spawned[0];
		Scenes.diver.transform.position = new Vector3(0f, -100f, 0f);
		// One block goes and one comes each frame, so the cycle catches up within a few frames.
		Frames(20);
		float y = Scenes.diver.transform.position.y;
		List<WorldBlock> blocks = cycle.generation.blocks;
		Assert.False(first);
		// The first block is destroyed, the top block ends within 20 above the diver, and the
		// bottom block reaches more than 40 below.
		Assert.True(blocks[0].bottom.y < y + 20f);
		Assert.True(cycle.generation.bottomBlock.bottom.y < y - 40f);
		for (int i = 1; i < blocks.Count; i++)
		{
			// Consecutive blocks join exactly, and no block name repeats twice in a row.
			Assert.True(blocks[i - 1].bottom == blocks[i].transform.position);
			Assert.NotEqual(blocks[i - 1].name, blocks[i].name);
		}
		Cycle.DiveyTerrain terrain = cycle.terrain;
		// Four left wall pieces are reused in a ring, and nextIndex marks the next to reuse.
		// Stepping back i places wraps with + 4: nextIndex 0 and i = 1 give piece 3. Each step
		// back sits 20 higher.
		Assert.Equal(4, terrain._polyMeshLeft.Count);
		Assert.True(terrain.trackerLeft.nextY < y - 40f);
		for (int i = 1; i <= 4; i++)
		{
			int index = (terrain.trackerLeft.nextIndex - i + 4) % 4;
			PolyMeshDivey piece = terrain._polyMeshLeft[index];
			Assert.Equal(terrain.trackerLeft.nextY + 20f * i, piece.keyPoints[0].y);
			// Three curves of five samples and three straight key points; every point but two
			// makes a triangle, each facing the camera (-z) after Cycle's turn about Y.
			Mesh mesh = piece.GetComponent<MeshFilter>().mesh;
			Assert.Equal(18, mesh.vertices.Length);
			Assert.Equal(16 * 3, mesh.triangles.Length);
			Vector3[] world = mesh.vertices.Select(p => piece.transform.rotation * p).ToArray();
			for (int t = 0; t < mesh.triangles.Length; t += 3)
			{
				Vector3 a = world[mesh.triangles[t]], b = world[mesh.triangles[t + 1]], c = world[mesh.triangles[t + 2]];
				// The z of (b - a) × (c - a) below zero means the triangle winds clockwise in the
				// x-y plane.
				Assert.True((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x) < 0f);
			}
			Assert.True(piece.GetComponent<PolygonCollider2D>().enabled);
			Assert.Equal(piece.keyPoints.Select(p => (Vector2)p), piece.GetComponent<PolygonCollider2D>().points);
			Assert.Equal(32, terrain._pathMeshLeft[index].GetComponent<MeshFilter>().mesh.vertices.Length);
			if (i > 1)
				Assert.Equal(piece.keyPoints[3].x, terrain._polyMeshLeft[(index + 1) % 4].keyPoints[0].x);
		}
		Assert.NotNull(GameObject.Find("Coral(Clone)"));
		// Decorations go with the old shape of a reused piece.
		Assert.False(firstCoral);
		// Four 20-unit pieces span 80, so every surviving coral lies within that span above nextY.
		Assert.All(terrain.decoLeft.spawned, coral => Assert.True(coral && coral.position.y <= terrain.trackerLeft.nextY + 80f));
	}

	[Fact]
	public void UncertaintySpawnerSpawnsItsObjectByChance()
	{
		// Chance 1 spawns the prefab as a child at the spawner's position; chance 0 spawns
		// nothing.
		GameObject treasure = Player.Prefab(new GameObject("Treasure"));
		UncertaintySpawner sure = new GameObject("sure").AddComponent<UncertaintySpawner>();
		sure.transform.position = new Vector3(2f, -3f, 0f);
		sure.chance = 1f;
		sure.uncertainObject = treasure;
		UncertaintySpawner never = new GameObject("never").AddComponent<UncertaintySpawner>();
		never.chance = 0f;
		never.uncertainObject = treasure;
		Frames(1);
		Transform spawned = sure.transform.FindChild("Treasure(Clone)");
		Assert.NotNull(spawned);
		Assert.True(spawned.position == sure.transform.position);
		Assert.Null(never.transform.FindChild("Treasure(Clone)"));
	}

	[Fact]
	public void GenTreeDeadEndGoesBackToItsStartNode()
	{
		GameObject a = Block("A", 2f), b = Block("B", 3f);
		GenTree tree = new GameObject("tree").AddComponent<GenTree>();
		tree.save = new[] { Node(1, a, 2), Node(2, b) };
		tree.startNodeID = 1;
		Generator generator = new GameObject("generator").AddComponent<Generator>();
		generator.genTree = tree;
		Frames(1);
		// Ten blocks alternate between heights 2 and 3 through the dead end: 5 × 2 + 5 × 3 = 25.
		Assert.True(generator.nextPos == new Vector3(0f, -25f, 0f));
		Assert.Same(a, tree.GetOne());
		Assert.Same(b, tree.GetOne());
		Assert.Same(a, tree.GetOne());
		// A leaf to a node that is not saved: the rest of the ten come back null and are skipped.
		GenTree broken = new GameObject("broken").AddComponent<GenTree>();
		broken.save = new[] { Node(1, a, 3) };
		Generator halted = new GameObject("short").AddComponent<Generator>();
		halted.genTree = broken;
		Frames(1);
		// Only the first block is placed, so the position moves by its height of 2.
		Assert.True(halted.nextPos == new Vector3(0f, -2f, 0f));
	}

	[Fact]
	public void J11_BoughtItemsRaiseUpgradeLevels()
	{
		// All three items are bought, so the dive is expected to start with the raised speed,
		// terminal velocity, dive curve and light range.
		PlayerPrefsX.Bool["boughtDivingBoots"] = true;
		PlayerPrefsX.Bool["boughtShellMagnet"] = true;
		PlayerPrefsX.Bool["boughtDiveLight"] = true;
		EventHandler events = Dive(1);
		DiveyUpgrade upgrade = events.diveyUpgrade;
		DiveyController.DiveySettings settings = events.diveyController.settings;
		Assert.Equal(6f, settings.LRMoveSpeed);
		Assert.Equal(-14f, settings.terminalVelocityDown);
		Assert.Same(upgrade.dus.Upgrades_DivingCurve_L1, settings.diveAcceleration);
		Assert.Equal(14f, upgrade.lad.pointLight.range);
		// A shell 2.5 units away on the shell layer is expected to start moving toward the diver.
		GameObject shell = Circle("shell", Scenes.diver.transform.position + new Vector3(2.5f, 0f, 0f), 0.1f, true, Scenes.ShellLayer);
		Frames(1);
		Assert.Equal(Scenes.diver.transform, shell.GetComponent<MoveToward>().target);
	}

	[Fact]
	public void J12_DarknessFadesInWithDepthAndTheLightComesOn()
	{
		// Darkness alpha is expected to be 0 at the surface and 0.2 at -450. At -550 it reaches
		// 0.6 and the point light turns on.
		GameObject diver = new GameObject("diver");
		LightAndDark lad = diver.AddComponent<LightAndDark>();
		lad.darknessColor = new Color(0f, 0f, 0.1f, 0.8f);
		lad.pointLight = diver.AddComponent<Light>();
		lad.darkSurface = new GameObject("dark").AddComponent<MeshRenderer>();
		diver.AddComponent<LightAndDarkSwitch>().lightAndDark = lad;
		Frames(1);
		Assert.Equal(0f, lad.darkSurface.sharedMaterial.color.a);
		Assert.False(lad.pointLight.enabled);
		diver.transform.position = new Vector3(0f, -450f, 0f);
		Frames(1);
		Assert.Equal(0.2f, lad.darkSurface.sharedMaterial.color.a, 4);
		Assert.False(lad.pointLight.enabled);
		diver.transform.position = new Vector3(0f, -550f, 0f);
		Frames(1);
		Assert.Equal(0.6f, lad.darkSurface.sharedMaterial.color.a, 4);
		Assert.True(lad.pointLight.enabled);
	}

	[Fact]
	public void J13_PatrolGoesBackAndForthThenTheEnemyEscapes()
	{
		GameObject patrol = new GameObject("patrol");
		Nautilus nautilus = new GameObject("nautilus").AddComponent<Nautilus>();
		nautilus.transform.parent = patrol.transform;
		BackAndForthV2 path = patrol.AddComponent<BackAndForthV2>();
		path.patrollingEnemy = nautilus;
		nautilus.backAndForth = path;
		path.moveToRight = true;
		// Both ends are at x = 2 with speed 4 and a 0.5 s stop on the right. The linear curve
		// lifts y toward 1, and turning back rotates it 180° about Y.
		path.leftX = path.rightX = 2f;
		path.speed = 4f;
		path.stopAtRightFor = 0.5f;
		path.upAndDown = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		Frames(1);
		Assert.Equal(Quaternion.identity, nautilus.transform.rotation);
		Frames(40);
		Assert.InRange(nautilus.transform.position.x, 1.9f, 2.1f);
		Assert.InRange(nautilus.transform.position.y, 0.9f, 1f);
		Assert.Equal(Quaternion.Euler(0f, 180f, 0f), nautilus.transform.rotation);
		Frames(60);
		Assert.True(nautilus.transform.position.x < 0f);
		// The diver is at x = 10, so the escape heads toward negative x. Leaving the patrol lets
		// its parent be destroyed while the nautilus lives on.
		GameObject diver = Scenes.Go("diver", null, 10f);
		nautilus.LeavePatrol();
		nautilus.EscapeFrom(diver.transform);
		// It flees at 10 a second and checks its distance every 3 s, so it goes at the 6 s check.
		Frames(300);
		Assert.False(patrol);
		Assert.True(nautilus);
		Assert.True(nautilus.transform.position.x < -45f);
		Frames(70);
		Assert.False(nautilus);
	}

	[Fact]
	public void J14_DetectZonePuffsTheBlowfishAndEnemyAnimPlaysAndKills()
	{
		// A zone of radius 4 watches the shell layer. The player at x = 20 is outside and at x = 3
		// inside, which switches isActive on and grows the fish collider to 3.
		GameObject fish = Circle("blowfish", Vector3.zero);
		fish.AddComponent<Animator>();
		fish.AddComponent<Blowfish>().detectZone = Circle("zone", Vector3.zero, 4f).AddComponent<Detect>();
		Detect zone = fish.GetComponent<Blowfish>().detectZone;
		zone.signalThisToActivate = fish;
		zone.activeIfOtherInThisLayer = 1 << Scenes.ShellLayer;
		EnemyActivateAnim anim = fish.AddComponent<EnemyActivateAnim>();
		Animator animator = fish.GetComponent<Animator>();
		GameObject player = Circle("player", new Vector3(20f, 0f, 0f), 0.5f, false, Scenes.ShellLayer);
		Frames(1);
		player.transform.position = new Vector3(3f, 0f, 0f);
		Frames(1);
		Assert.True(animator.GetBool("isActive"));
		Assert.Equal(3f, fish.GetComponent<CircleCollider2D>().radius);
		player.transform.position = new Vector3(20f, 0f, 0f);
		Frames(1);
		Assert.False(animator.GetBool("isActive"));
		Assert.Equal(0.5f, fish.GetComponent<CircleCollider2D>().radius);
		// Play(0.5) is expected to keep isActive off for at least 20 frames and have it on by 35.
		// DeActivate clears it at once.
		anim.Play(0.5f);
		Frames(20);
		Assert.False(animator.GetBool("isActive"));
		Frames(15);
		Assert.True(animator.GetBool("isActive"));
		anim.DeActivate();
		Assert.False(animator.GetBool("isActive"));
		// The "Kill" argument makes the animation-end message destroy the fish.
		fish.SendMessage("OnActiveAnimationEnd", "Kill", SendMessageOptions.DontRequireReceiver);
		Frames(1);
		Assert.False(fish);
	}

	[Fact]
	public void J15_SceneryWigglesScrollsShimmiesAndFollows()
	{
		// The weed starts at (1, 1) and should reach x = 2 over one wiggle length. The backdrop
		// offset follows the target's move to y = -10 as (0, -1). The cage's one-value range
		// forces a direction flip, and the follow camera should reach y = -12.
		Wiggle wiggle = Scenes.Go("weed", null, 1f, 1f).AddComponent<Wiggle>();
		wiggle.wiggleFactor = new Vector2(2f, 0f);
		wiggle.wiggleX = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		wiggle.wiggleLength = 1f;
		GameObject target = Scenes.Go("target");
		UVParallax parallax = Scenes.Go("backdrop").AddComponent<UVParallax>();
		parallax.gameObject.AddComponent<MeshRenderer>();
		parallax.parallaxTarget = target.transform;
		parallax.zDistanceFromTarget = new Vector2(1f, 1.5f);
		parallax.scale = new Vector3(1f, 5f, 1f);
		SharkCageShimmy cage = Scenes.Go("cage").AddComponent<SharkCageShimmy>();
		cage.divey = target;
		cage.min = cage.max = 1f;
		cage.direction = 2f;
		SmoothFollow2D follow = Scenes.Go("camera").AddComponent<SmoothFollow2D>();
		follow.gameObject.AddComponent<Camera>();
		follow.target = target.transform;
		Frames(1);
		target.transform.position = new Vector3(0f, -10f, 0f);
		Frames(29);
		Assert.Equal(2f, wiggle.transform.position.x, 3);
		Assert.Equal(new Vector2(0f, -1f), parallax.GetComponent<Renderer>().material.mainTextureOffset);
		Frames(30);
		Assert.True(cage.direction < 0f);
		Assert.InRange(cage.transform.position.x, -1.1f, 1.1f);
		Assert.Equal(-12f, follow.transform.position.y, 2);
	}

	[Fact]
	public void SceneryTimersFlipFadeTalkShineAndDestroy()
	{
		// A fixed seed keeps the random bubble, interval and shine choices repeatable.
		Random.seed = 3;
		A_Block_Move block = Circle("block", Vector3.zero, 0.5f, false).AddComponent<A_Block_Move>();
		block.gameObject.AddComponent<SpriteRenderer>();
		block.rotationTime = 1f;
		RandomSpeechBubble talk = Scenes.Go("talk").AddComponent<RandomSpeechBubble>();
		talk.speechBubble = new[] { Scenes.Go("hi"), Scenes.Go("bye") };
		talk.stayDurationLowerLim = talk.stayDurationUpperLim = 1f;
		talk.intervalLowerLim = talk.intervalUpperLim = 1f;
		MainMenuTitleShine shine = Scenes.Go("title").AddComponent<MainMenuTitleShine>();
		shine.gameObject.AddComponent<Animator>();
		shine.intervalLowerLim = shine.intervalUpperLim = 1f;
		DestroyTimer timer = Scenes.Go("timer").AddComponent<DestroyTimer>();
		timer.timeToDestroy = 0.5f;
		Frames(1);
		Assert.Single(talk.speechBubble, g => g.activeSelf);
		GameObject first = talk.speechBubble.First(g => g.activeSelf);
		// The rock overlaps the non-trigger block, and the block is then expected to spin at -10.
		Circle("rock", Vector3.zero, 0.5f, false);
		Frames(30);
		Assert.Equal(-10f, block.rotationSpeed);
		// 31 frames have run (1 + 30), and the shine value is expected to fall by Dt per frame
		// from 1.
		Assert.Equal(1f - 31 * Dt, shine.GetComponent<Animator>().GetFloat("Shine"), 3);
		Assert.False(timer);
		Frames(60);
		// Each bubble stays 1 s and returns after a 1 s interval, so none is shown at 91 frames. A
		// different single one is shown 60 frames later.
		Assert.DoesNotContain(talk.speechBubble, g => g.activeSelf);
		Frames(60);
		Assert.NotSame(first, talk.speechBubble.Single(g => g.activeSelf));
		Frames(60);
		Assert.True(block.GetComponent<Renderer>().material.color.a < 1f);
		// The fade, started once 2.8 s after the hit, is over in about 1 s.
		Frames(60);
		Assert.True(block.GetComponent<Renderer>().material.color.a < 0.05f);
		Frames(60);
		Assert.False(block);
	}

	[Fact]
	public void J22_SoundsPlayByNameAndLowAirSoundsTheWarning()
	{
		EventHandler events = Dive();
		AudioSource source = GameObject.Find("Sound").GetComponent<AudioSource>();
		// Play loops the named clip. PlayOneShot switches the clip and turns looping off, and an
		// unknown name leaves the current clip playing.
		SFX.instance.Play("ShellNet");
		Assert.True(source.isPlaying && source.loop);
		Assert.Equal("ShellNet", source.clip.name);
		SFX.instance.PlayOneShot("SFX_Shell");
		SFX.instance.PlayOneShot("NoSuchClip");
		Assert.True(source.isPlaying);
		Assert.False(source.loop);
		Assert.Equal("SFX_Shell", source.clip.name);
		SFX.instance.Stop();
		Assert.False(source.isPlaying);
		AudioSource warning = BGM.instance.airIndicator;
		Assert.False(warning.isPlaying);
		// Air at 1.5 starts the warning and air at 3 stops it.
		events.diveyController.settings.air = 1.5f;
		Frames(1);
		Assert.True(warning.isPlaying);
		events.diveyController.settings.air = 3f;
		Frames(1);
		Assert.False(warning.isPlaying);
	}

	[Fact]
	public void J24_KeypadSpawnsPooledEffectsThatReturnWhenFinished()
	{
		// Capacity 1 with step 2: the second spawn grows the pool once, to 1 + 2 = 3. Keypad1
		// later shrinks it back to 1.
		PMInit init = new GameObject("PMInit").AddComponent<PMInit>();
		init.particleSetup.prefab = Player.Prefab(new GameObject("Sparkle"));
		init.particleSetup.prefab.AddComponent<ParticleSystem>();
		init.particleSetup.poolName = "J24_Sparkle";
		init.particleSetup.initialCapacity = 1;
		init.particleSetup.step = 2;
		Frames(1);
		PM.Pool pool = PM.instance["J24_Sparkle"];
		Player.Key(KeyCode.Keypad0);
		Frames(1);
		Player.Key(KeyCode.Keypad0);
		Frames(1);
		Assert.Equal(2, pool.activeCount);
		Assert.Equal(3, pool.size);
		// An effect lives 5 s and its killer checks every 3 s.
		Frames(60 * 7);
		Assert.Equal(0, pool.activeCount);
		Player.Key(KeyCode.Keypad1);
		Frames(1);
		Assert.Equal(1, pool.size);
	}

	[Fact]
	public void PM_UnknownKeyGivesNullAndDestroyOfAReturnedObjectDoesNothing()
	{
		Assert.Null(PM.instance.Instantiate("NoSuchPool"));
		Assert.Null(PM.instance["NoSuchPool"]);
		PM.Pool pool = PM.instance.CreatePool("PM_Twice", Player.Prefab(new GameObject("Twice")), 2, 1);
		GameObject obj = PM.instance.Instantiate("PM_Twice");
		pool.KillAll();
		// Destroying an object the pool already took back returns null and leaves the object
		// alive, with both members available.
		Assert.Null(PM.instance.Destroy(obj));
		Frames(1);
		Assert.True(obj);
		Assert.Equal(2, pool.availableCount);
		// The name the pool's own KillAll left tracked is not handed out again when the counter wraps.
		for (int i = 0; i < 10002; i++)
			PM.instance.Destroy(PM.instance.Instantiate("PM_Twice"));
		Assert.Equal(2, pool.size);
	}

	[Fact]
	public void PoolMakeReclaimsBeforeGrowingAndShrinkKeepsInitialCapacity()
	{
		bool finished = false;
		PM.Pool pool = PM.instance.CreatePool("PM_Reclaim", Player.Prefab(new GameObject("Reclaim")), 2, 2);
		// While CanDestroy is false every Make needs a free member. Once it is true, Make reclaims
		// an active member instead of growing, so size stays 2.
		pool.CanDestroy = obj => finished;
		pool.Make(Vector3.zero, Quaternion.identity);
		pool.Make(Vector3.zero, Quaternion.identity);
		finished = true;
		pool.Make(Vector3.zero, Quaternion.identity);
		Assert.Equal(2, pool.size);
		finished = false;
		pool.Make(Vector3.zero, Quaternion.identity);
		pool.Make(Vector3.zero, Quaternion.identity);
		// Two more Makes with nothing free grow the pool by its step: 2 + 2 = 4.
		Assert.Equal(4, pool.size);
		pool.KillAll();
		// Shrink never goes below the initial capacity of 2, even when called twice.
		Assert.Equal(2, pool.Shrink());
		Assert.Equal(2, pool.Shrink());
		// An idle member destroyed elsewhere leaves both lists on CleanNull.
		GameObject idle = null;
		pool.RunForAll(obj => idle = obj);
		UnityEngine.Object.Destroy(idle);
		Frames(1);
		pool.CleanNull();
		Assert.Equal(1, pool.availableCount);
		Assert.Equal(0, pool.activeCount);
	}

	[Fact]
	public void J28_GeometryAndHashing()
	{
		// With control (2, 2), the quadratic at t = 0.5 is 0.25·(0,0) + 0.5·(2,2) + 0.25·(4,0) =
		// (2, 1).
		Vector3 control = Bezier.Control(Vector3.zero, new Vector3(4f, 0f, 0f), new Vector3(2f, 1f, 0f));
		Assert.True(control == new Vector3(2f, 2f, 0f));
		Assert.True(Bezier.Curve(Vector3.zero, control, new Vector3(4f, 0f, 0f), 0.5f) == new Vector3(2f, 1f, 0f));
		// An L-shaped hexagon of area 2 × 1 + 1 × 1 = 3. Its 6 points give 4 triangles, or 12
		// indices, whose areas must add up to 3.
		List<Vector3> l = new List<Vector3> { new Vector3(0f, 0f), new Vector3(2f, 0f), new Vector3(2f, 1f), new Vector3(1f, 1f), new Vector3(1f, 2f), new Vector3(0f, 2f) };
		int[] tris = Triangulate.Points(l);
		Assert.Equal(12, tris.Length);
		float area = 0f;
		for (int i = 0; i < tris.Length; i += 3)
		{
			Vector3 u = l[tris[i + 1]] - l[tris[i]], v = l[tris[i + 2]] - l[tris[i]];
			area += Mathf.Abs(u.x * v.y - u.y * v.x) / 2f;
		}
		Assert.Equal(3f, area, 4);
		PathMesh edge = new GameObject("edge").AddComponent<PathMesh>();
		// A thickness of 1 on a vertical path puts vertices 0.5 either side in x, with two
		// triangles per segment.
		edge.thickness = 1f;
		edge.Generate(new List<Vector3> { new Vector3(0f, 0f), new Vector3(0f, -1f), new Vector3(0f, -2f) });
		Mesh mesh = edge.GetComponent<MeshFilter>().mesh;
		Assert.Equal(new[] { new Vector3(-0.5f, 0f), new Vector3(0.5f, 0f), new Vector3(-0.5f, -1f), new Vector3(0.5f, -1f), new Vector3(-0.5f, -2f), new Vector3(0.5f, -2f) }, mesh.vertices);
		Assert.Equal(new[] { 1, 0, 2, 1, 2, 3, 3, 2, 4, 3, 4, 5 }, mesh.triangles);
		// MD5Wrapper must return the 32-character lowercase hex digest.
		Assert.Equal("5d41402abc4b2a76b9719d911017c592", MD5Wrapper.Md5Sum("hello"));
		WeightedRandom pick = new GameObject("pick").AddComponent<WeightedRandom>();
		GameObject a = new GameObject("a"), c = new GameObject("c");
		// The zero-weight element must never be drawn, while both weighted ones show up in 100
		// draws.
		pick.elements = new[] { new WeightedRandom.Element { item = a, weight = 3 }, new WeightedRandom.Element { item = new GameObject("b"), weight = 0 }, new WeightedRandom.Element { item = c, weight = 1 } };
		Frames(1);
		List<GameObject> picks = Enumerable.Range(0, 100).Select(i => pick.GetOne()).ToList();
		Assert.Equal(new[] { a, c }, picks.Distinct().OrderBy(g => g.name));
	}

	[Fact]
	public void TriangulateNeedsThreePoints()
	{
		// Fewer than three points give no triangles.
		Assert.Empty(Triangulate.Points(new List<Vector3> { Vector3.zero, Vector3.one }));
	}
}
