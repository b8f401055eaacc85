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
		Frames(2);
		Assert.Equal(new[] { "Awake", "Start", "Update", "Update" }, Probe.calls);
	}

	[Fact]
	public void J2_DiverTriggerCollectsShell()
	{
		EventHandler events = Dive();
		GameObject shell = new GameObject("shell");
		shell.tag = "Shell";
		shell.AddComponent<CircleCollider2D>().isTrigger = true;
		shell.transform.position = Scenes.diver.transform.position;
		Frames(1);
		Assert.False(shell);
		Assert.Equal(1, events.diveyController.data.shellCount);
		Assert.Equal("1", UI.instance.shellText.text);
	}
}
