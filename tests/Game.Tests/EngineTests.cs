using System.Collections.Generic;
using QualaVik;
using UnityEngine;
using Xunit;

public class Probe : MonoBehaviour
{
	public static List<string> calls = new List<string>();
	void Awake() { calls.Add("Awake"); }
	void Start() { calls.Add("Start"); }
	void Update() { calls.Add("Update"); }
}

public class EngineTests : EngineTest
{
	[Fact]
	public void FrameRunsAwakeThenStartThenUpdate()
	{
		Probe.calls.Clear();
		new GameObject("probe").AddComponent<Probe>();
		// Awake and Start run only in the first frame's wake pass, before that frame's Update.
		Frames(2);
		Assert.Equal(new[] { "Awake", "Start", "Update", "Update" }, Probe.calls);
	}

	[Fact]
	public void J2_PickupsAreCollectedAndTheMagnetPullsShells()
	{
		EventHandler events = Dive();
		DiveyController dc = events.diveyController;
		Vector3 at = Scenes.diver.transform.position;
		GameObject shell = Pickup("Shell", at);
		GameObject bubble = Pickup("AirBubble", at);
		bubble.AddComponent<Bubble>().air = 1.5f;
		float air = dc.settings.air;
		Frames(1);
		Assert.False(shell);
		Assert.False(bubble);
		Assert.Equal(1, dc.data.shellCount);
		Assert.Equal("1", UI.instance.shellText.text);
		Assert.Equal(air + 1.5f - dc.settings.airBurnRate * Dt, dc.settings.air, 4);
		// Sinking at -10 is set first, so the air tank's effect on speed shows as y above -4.
		dc.settings.moveDirection = new Vector2(0f, -10f);
		Pickup("AirTank", Scenes.diver.transform.position);
		Frames(1);
		Assert.Equal(dc.settings.airMax - dc.settings.airBurnRate * Dt, dc.settings.air, 4);
		Assert.True(dc.settings.moveDirection.y > -4f);
		// A shell 1.5 units away on the shell layer, which the magnet must pull in within 30
		// frames.
		GameObject far = Pickup("Shell", Scenes.diver.transform.position + new Vector3(1.5f, 0f, 0f));
		far.layer = Scenes.ShellLayer;
		Frames(30);
		Assert.False(far);
		Assert.Equal(2, dc.data.shellCount);
	}

	static GameObject Pickup(string tag, Vector3 position)
	{
		GameObject go = new GameObject(tag);
		go.tag = tag;
		go.AddComponent<CircleCollider2D>().isTrigger = true;
		go.transform.position = position;
		return go;
	}
}
