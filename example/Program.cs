/*
 * Drives the game from text: Main registers the scene builders, loads the Menu scene and hands
 * each line of standard input to Execute until input ends. Execute acts through UI components or
 * the shared Input state, then runs one frame of Step seconds, so each command's effects show
 * before the next line is read. Find, Send and Show serve the commands.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. Loads the Menu scene, then takes one command a line from
/// standard input until it ends, and runs a frame after each.
/// </summary>
public static class Program
{
	/// <summary>
	/// Seconds per frame, so "wait 1" runs 1 / 0.02 = 50 frames.
	/// </summary>
	public const float Step = 0.02f;

	public static void Main()
	{
		// With the invariant culture as the default, float parsing and number formatting do not
		// depend on the machine's regional settings.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		// LoadScene only marks Menu as pending; the frame below builds it.
		SceneManager.LoadScene("Menu");
		Engine.RunFrame(Step);
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Execute(line);
		}
	}

	public static void Execute(string line)
	{
		// The line splits into at most three parts, so "type NameField Ann Lee" keeps "Ann Lee"
		// whole. An empty line gives no words and reaches the default case.
		string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.FirstOrDefault())
			{
				case "click":
					Button button = Find<Button>(words[1]);
					// A button that is not interactable is reported, yet it is still invoked
					// below.
					if (button != null && !button.interactable)
					{
						Console.WriteLine(words[1] + " can't be clicked");
					}
					button?.onClick.Invoke();
					break;
				case "type":
					InputField field = Find<InputField>(words[1]);
					if (field != null)
					{
						field.text = words.Length > 2 ? words[2] : "";
						// Raising onEndEdit mimics finishing an edit; in the Menu scene this calls
						// MenuManager.ChangeName.
						field.onEndEdit.Invoke(field.text);
					}
					break;
				case "touch":
					Input.mouseHeld = true;
					Send<IPointerDownHandler>(words, h => h.OnPointerDown);
					break;
				case "drag":
					Send<IDragHandler>(words, h => h.OnDrag);
					break;
				case "release":
					Input.mouseHeld = false;
					Send<IPointerUpHandler>(words, h => h.OnPointerUp);
					break;
				case "keys":
					Input.axes["Horizontal"] = float.Parse(words[1]);
					Input.axes["Vertical"] = float.Parse(words[2]);
					break;
				case "wait":
					// The loop runs one frame short, since the frame after the switch adds the
					// last one: "wait 1" gives 50, which is 49 here plus 1.
					for (int i = (int)Math.Round(float.Parse(words[1]) / Step); i > 1; i--)
					{
						Engine.RunFrame(Step);
					}
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			// A missing argument or an unparsable number lands here; other exceptions pass
			// through.
			Console.WriteLine("usage: click NAME | type NAME TEXT | touch X Y | drag X Y | release | keys H V | wait SECONDS | show");
		}
		Engine.RunFrame(Step);
	}

	/// <summary>The component T on the active object NAME; says so when there is none.</summary>
	private static T Find<T>(string name) where T : Component
	{
		T found = GameObject.Find(name)?.GetComponent<T>();
		if (found == null)
		{
			Console.WriteLine("no active " + typeof(T).Name + " named " + name);
		}
		return found;
	}

	/// <summary>A pointer event at X Y, or where the finger last was, to every active handler of it.</summary>
	private static void Send<T>(string[] words, Func<T, Action<PointerEventData>> handle)
	{
		// "touch X" fails on words[2] and prints the usage line; with no numbers, the last
		// position is reused.
		if (words.Length > 1)
		{
			Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
		}
		PointerEventData data = new PointerEventData { position = Input.mousePosition };
		// Every active MonoBehaviour implementing T gets the same event data, in the order the
		// objects were created.
		foreach (T handler in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().OfType<T>())
		{
			handle(handler)(data);
		}
	}

	/// <summary>A line for each active object a player could see, then the props left.</summary>
	private static void Show()
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			GameObject o = t.gameObject;
			string s = "";
			s += o.GetComponent<Text>() is Text text ? " text \"" + text.text + "\"" : "";
			s += o.GetComponent<TextMesh>() is TextMesh mesh ? " text \"" + mesh.text + "\"" : "";
			s += o.GetComponent<InputField>() is InputField field ? " field \"" + field.text + "\"" : "";
			s += o.GetComponent<Image>() is Image image && image.enabled ? " fill " + image.fillAmount.ToString("0.00") : "";
			s += o.GetComponent<Button>() is Button button ? (button.interactable ? " clickable" : " not clickable") : "";
			s += o.GetComponent<ParticleSystem>() is ParticleSystem particles
				? " colour " + particles.main.startColor.color + (particles.isPlaying ? " playing" : " stopped") : "";
			s += o.GetComponent<Stats>() is Stats stats ? " level " + stats.lvl + " score " + stats.Score + " items " + stats.countItems
				+ " kills " + stats.GetDieCount() + (stats.isDead ? " beaten" : "") : "";
			if (s != "")
			{
				// Non-UI children print as parent/name, such as "Player/Ground"; UI objects print
				// by their own name only.
				string name = t.parent && !(t is RectTransform) ? t.parent.name + "/" + o.name : o.name;
				Console.WriteLine(name + s + " at " + t.position);
			}
		}
		Console.WriteLine("props left: " + GameObject.FindGameObjectsWithTag("Prop").Length);
	}
}
