// The example host: it does what Unity would do for the game, and no more. It loads level 0, then
// reads input lines from standard input and runs frames at 60 a second; it prints what a screen
// would show once a simulated second and at each level load.
using System;
using System.Globalization;
using System.Linq;
using Framework;
using Project;
using Project.Actors.Player;
using Project.Display;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public const float FrameTime = 1f / 60;
	private static int frames;
	private static int loads;

	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Step(line);
		}
	}

	/// <summary>Loads level 0 with the mouse at the middle of the screen.</summary>
	public static void Start()
	{
		Levels.Register();
		Engine.Reset();
		Engine.Mouse(Screen.width / 2f, Screen.height / 2f);
		frames = 0;
		Engine.Load(0);
		loads = Engine.loads;
		Report();
	}

	/// <summary>Carries out one input line: mouse X Y, press NAME, release NAME or wait SECONDS.</summary>
	public static void Step(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0;
		bool numbers = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& (words.Length < 3 || float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y));
		KeyCode key;
		bool name = words.Length == 2 && (words[1] == "Dash" || words[1] == "Plant" || Enum.TryParse(words[1], out key));
		if (words.Length == 3 && words[0] == "mouse" && numbers)
		{
			Engine.Mouse(x, y);
		}
		else if (name && words[0] == "press")
		{
			Engine.Press(words[1]);
		}
		else if (name && words[0] == "release")
		{
			Engine.Release(words[1]);
		}
		else if (words.Length == 2 && words[0] == "wait" && numbers)
		{
			for (int n = (int)Math.Round(x / FrameTime); n > 0 && !Engine.quit; n -= 1)
			{
				Frame();
			}
		}
		else
		{
			Console.WriteLine("Unknown line skipped: " + line);
		}
	}

	private static void Frame()
	{
		Engine.Frame(FrameTime);
		frames += 1;
		if (Engine.loads != loads || frames % 60 == 0)
		{
			loads = Engine.loads;
			Report();
		}
	}

	private static void Report()
	{
		string displays = string.Join(" ", UnityEngine.Object.FindObjectsOfType<FadeImage>()
			.Select(f => f.name + "=" + f.GetComponent<Image>().color.a.ToString("0.00")));
		GameObject player = GameObject.Find("Player");
		string playerText = player == null ? "none" : string.Format("{0} {1} health={2:0.00} stamina={3:0.00}",
			player.GetComponent<TwoButtonPlayerInput>().state, player.transform.position,
			player.GetComponent<Health>().health, player.GetComponent<Stamina>().stamina);
		StatusDisplay status = UnityEngine.Object.FindObjectsOfType<StatusDisplay>().FirstOrDefault();
		string hud = status == null ? "none" : status.healthBar.sizeDelta.x.ToString("0") + "x" + status.staminaBar.sizeDelta.x.ToString("0");
		GameObject demon = GameObject.Find("Demon");
		string demonText = demon == null ? "none" : string.Format("{0} health={1:0.00} scale={2:0.00}",
			demon.GetComponent<DemonBrain>().state, demon.GetComponent<Health>().health, demon.transform.localScale.x);
		string camera = Camera.main == null ? "none" : (Camera.main.transform.position - Levels.CameraPosition).ToString();
		string objects = string.Join(", ", UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)
			.GroupBy(t => t.name).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key));
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
			"t={0:0.0} level={1} displays[{2}] player[{3}] hud[{4}] demon[{5}] camera={6} objects[{7}]",
			Time.time, Application.loadedLevel, displays, playerText, hud, demonText, camera, objects));
	}
}
