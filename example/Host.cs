// The start: does the engine's part and no more. It registers the scenes built in code, loads the
// main menu, runs the frames, takes typed clicks and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	/// <summary>The screen as the last frame drew it.</summary>
	public static string screen = string.Empty;

	public static void Main()
	{
		Start();
		Console.WriteLine(screen);
		string line;
		while (Player.running && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			float seconds;
			if (words.Length == 2 && words[0] == "click")
			{
				Click(words[1]);
			}
			else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				Player.Run(seconds);
			}
			else
			{
				Console.WriteLine("commands: click NAME, wait SECONDS");
				continue;
			}
			Console.WriteLine(screen);
		}
		// The end of input quits the way the player does, so progress is saved.
		Application.Quit();
	}

	public static void Start()
	{
		Player.scenes.Clear();
		Player.scenes.Add(Scenes.MainMenu);
		Player.scenes.Add(() => Scenes.Level(1));
		Player.scenes.Add(() => Scenes.Level(2));
		Player.render = () => screen = Draw();
		Player.LoadScene(0);
		Player.Run(Player.frameTime);
	}

	/// <summary>
	/// A Button's onClick when it is interactable, else OnMouseDown on the object's scripts; then
	/// the frame runs.
	/// </summary>
	public static void Click(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Console.WriteLine("nothing named " + name + " is shown");
			return;
		}
		Button button = go.GetComponent<Button>();
		if (button != null && button.interactable)
		{
			button.onClick.Invoke();
		}
		else
		{
			go.SendMessage("OnMouseDown");
		}
		Player.Run(Player.frameTime);
	}

	static string Draw()
	{
		var s = new StringBuilder("----\n");
		foreach (Text text in Object.FindObjectsOfType<Text>())
		{
			s.AppendLine(text.name + ": " + text.text.Replace("\n", " "));
		}
		s.AppendLine("buttons: " + string.Join(", ", Object.FindObjectsOfType<Button>().Select(b =>
			b.name + (b.interactable ? string.Empty : " (locked)") + (b.colors.normalColor == Color.white ? string.Empty : " (" + ColorName(b.colors.normalColor) + ")"))));
		string map = string.Join(", ", Object.FindObjectsOfType<SpriteRenderer>().Select(r =>
			r.name + " " + (Vector2)r.transform.position + (r.color == Color.white ? string.Empty : " " + ColorName(r.color))));
		if (map.Length > 0)
		{
			s.AppendLine("map: " + map);
		}
		foreach (AudioSource audio in Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying))
		{
			s.AppendLine("sound: " + audio.clip.name);
		}
		return s.ToString();
	}

	public static string ColorName(Color c)
	{
		var names = new[] { "red", "yellow", "green", "white", "blue", "cyan", "magenta" };
		var colors = new[] { Color.red, Color.yellow, Color.green, Color.white, Color.blue, Color.cyan, Color.magenta };
		int i = Array.IndexOf(colors, c);
		return i < 0 ? "other" : names[i];
	}
}
