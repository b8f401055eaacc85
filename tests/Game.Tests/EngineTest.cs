using QualaVik;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clear scene, cleared PlayerPrefs and the game's scenes registered.
public abstract class EngineTest
{
	protected const float Dt = 1f / 60f;

	protected EngineTest()
	{
		Player.Clear();
		GlobalVariables.advertisementTime = 10f;
		Scenes.Register();
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Player.Frame(Dt);
	}

	protected static void Load(string level)
	{
		Application.LoadLevel(level);
		Player.Frame(Dt);
	}

	// The dive as the game reaches it from the menu (cage value 2), run past its countdown.
	protected static EventHandler Dive(int frames = 200)
	{
		GameDataManager.instance.sharkCage = 2;
		Load(Scenes.Dives[0]);
		Frames(frames);
		return Scenes.diver.GetComponent<EventHandler>();
	}
}
