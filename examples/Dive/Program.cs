// The start: does the engine host's part. Registers and builds the scenes, loads the splash and runs
// frames at 1/60 s with scripted input, printing what a player would see.
using Console = System.Console;
using QualaVik;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Scenes.Register();
		Application.LoadLevel(Scenes.Splash);
		// level starts null, so the first frame always counts as a scene change and prints the
		// splash's name.
		string level = null;
		bool dived = false, braked = false, ended = false;
		for (int frame = 0; frame < 60 * 300; frame++)
		{
			if (Application.loadedLevelName != level)
			{
				level = Application.loadedLevelName;
				Console.WriteLine("== Scene: " + level);
				// The second time the menu appears, after a dive, the run ends with the bank and
				// best depth; the first time, start is clicked instead.
				if (level == Scenes.Menu && dived)
				{
					Console.WriteLine("Bank: " + GameDataManager.instance.ShellInBank + " shells, best depth " + GameDataManager.instance.MaximumDepthAchieved.ToString("F1") + " M");
					return;
				}
				if (level == Scenes.Menu)
					Player.Click(Scenes.startButton);
				if (System.Array.IndexOf(Scenes.Dives, level) >= 0)
					dived = true;
			}
			else if (System.Array.IndexOf(Scenes.Dives, level) >= 0)
				Dive(frame, ref braked, ref ended);
			Player.Frame(1f / 60f);
		}
		Console.WriteLine("Stopped: the menu did not come back.");
		System.Environment.Exit(1);
	}

	static void Dive(int frame, ref bool braked, ref bool ended)
	{
		UI ui = UI.instance;
		EventHandler events = Scenes.diver.GetComponent<EventHandler>();
		// Steering flips every 60 frames, offset by 30: frames 0–29 give (f+30)/60 = 0, so right;
		// 30–89 give 1, so left; 90–149 give 2, so right again.
		Player.Axis("Horizontal", (frame + 30) / 60 % 2 == 0 ? 1f : -1f);
		// The air brake is pressed once, on the first frame the timer text begins with "0:05".
		if (!braked && ui.timeText.text.StartsWith("0:05"))
		{
			Player.Key(KeyCode.Space);
			braked = true;
			Console.WriteLine("(Space: air brake)");
		}
		if (frame % 60 == 0 && !events.IsDead)
			Console.WriteLine("Depth " + ui.depthText.text + "  Time " + ui.timeText.text + "  Shells " + ui.shellText.text + "  Life " + ui.lifeText.text + "  Air " + (ui.bubbleUI.percent * 100f).ToString("F0") + "%  Bank " + ui.shellInBankText.text);
		// ended keeps the end-game button from being clicked again on later frames while the diver
		// stays dead.
		if (events.IsDead && !ended)
		{
			Console.WriteLine("Out of air at " + ui.depthText.text + ". End menu: " + ui.txt_shellInBank.text + " | " + ui.txt_continue.text);
			Player.Click(Scenes.endGameButton);
			ended = true;
		}
	}
}
