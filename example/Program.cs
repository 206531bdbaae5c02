/*
 * Drives the game from text typed on standard input. The top-level lines open the menu, then pass
 * each line to Commands.Execute until Host.Quitting is set, input ends or a line reads just quit.
 * Execute turns a line into one of three things: Host input state (touches or the released key), a
 * run of frames, or a reflected call on a scene object. It returns any output followed by the
 * scene name and the active Texts. Lookups by name go through Host.Objects, so inactive objects
 * can be named too.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds the scenes, opens the menu and plays typed lines, one a line.
Application.platform = RuntimePlatform.Android;
Console.Write(Commands.Start());
string line;
while (!Host.Quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
	Console.Write(Commands.Execute(line));

/// <summary>
/// The typed commands: `object method [arg]` presses a button, `wait seconds`, `key space`,
/// `touch x y`, `release`, `show [object]`. Each answers with the scene and its active Texts.
/// </summary>
public static class Commands
{
	public static string Start()
	{
		Scenes.Register();
		// Index 1 is Menu in the list Register has just set, so the loading scene at 0 is skipped.
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		// One frame, so the new scene's behaviours get Start and a first Update before the screen
		// is read.
		Host.Frame();
		return Screen();
	}

	public static string Execute(string line)
	{
		// Runs of spaces count as one separator. A command missing an argument throws
		// IndexOutOfRangeException, which is reported below as an error line.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string shown = "";
		try
		{
			if (w.Length == 0)
				return Screen();
			switch (w[0])
			{
				case "wait":
					// Host.Run plays seconds times 60 frames, rounded: wait 0.5 gives 30 frames.
					Host.Run(Number(w[1]));
					break;
				case "key":
					// Key names match KeyCode members case-insensitively. Host.Frame resets KeyUp
					// to None at its end, so the key counts as released in this one frame only.
					Host.KeyUp = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
					Host.Frame();
					break;
				case "touch":
					// Touches accumulate across touch commands and stay held through later frames
					// until release clears them.
					Host.Touches.Add(new Vector2(Number(w[1]), Number(w[2])));
					Host.Frame();
					break;
				case "release":
					Host.Touches.Clear();
					Host.Frame();
					break;
				case "show":
					StringBuilder tree = new StringBuilder();
					// With a name, only that object's subtree is shown; otherwise every root
					// object, in scene order.
					foreach (GameObject go in w.Length > 1 ? new[] { Find(w[1]) } : Host.Objects.Where(g => g.transform.parent == null))
						Show(go.transform, "", tree);
					shown = tree.ToString();
					break;
				default:
					Press(w[0], w[1], w.Length > 2 ? w[2] : null);
					Host.Frame();
					break;
			}
		}
		catch (Exception e)
		{
			// Press reaches game code through MethodInfo.Invoke, which wraps what it throws, so
			// the inner exception's message is shown instead.
			shown = "error: " + (e is TargetInvocationException ? e.InnerException : e).Message + "\n";
		}
		return shown + Screen();
	}

	static float Number(string s)
	{
		// Invariant culture, so 0.5 parses with a dot whatever the machine's locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>The object of that name, an active one first.</summary>
	static GameObject Find(string name)
	{
		// OrderBy is stable and false sorts before true, so active matches come first, each group
		// in scene order. An inactive object is returned only when no active one has the name.
		GameObject go = Host.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
		if (go == null)
			throw new ArgumentException("no object " + name);
		return go;
	}

	/// <summary>Calls the public method on the object's component, the argument parsed to its type.</summary>
	static void Press(string objectName, string method, string arg)
	{
		GameObject go = Find(objectName);
		Button button = go.GetComponent<Button>();
		// Only a Button component is checked; an object without one is pressed whatever its state.
		if (button != null && !button.interactable)
			throw new ArgumentException(objectName + " is not interactable");
		foreach (Component c in go.GetComponents<Component>())
		{
			// Takes the first component in the object's order, Transform first, that has a public
			// method of that name. The method must take no parameter, or exactly one when an
			// argument is given.
			MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m == null)
				continue;
			Type type = arg == null ? null : m.GetParameters()[0].ParameterType;
			// A GameObject parameter takes the argument as an object name. Other types go through
			// Convert.ChangeType, so press X Method 3 passes 3 to an int parameter.
			object[] args = arg == null ? new object[0] : new[] { type == typeof(GameObject) ? Find(arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) };
			m.Invoke(c, args);
			return;
		}
		throw new ArgumentException(objectName + " has no method " + method);
	}

	static void Show(Transform t, string indent, StringBuilder s)
	{
		GameObject go = t.gameObject;
		// The inactive mark reflects activeSelf alone, so a child under an inactive parent shows
		// without it. The position printed is the world position.
		s.Append(indent + go.name + (go.activeSelf ? "" : " (inactive)") + " at " + t.position);
		Text text = go.GetComponent<Text>();
		Button button = go.GetComponent<Button>();
		Image image = go.GetComponent<Image>();
		if (text != null)
			s.Append(" text \"" + text.text + "\"");
		if (button != null)
			s.Append(button.interactable ? " button" : " button (not interactable)");
		if (image != null)
			s.Append(" sprite " + (image.sprite ? image.sprite.name : "none"));
		s.Append('\n');
		// Each level of depth adds two spaces of indent.
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), indent + "  ", s);
	}

	/// <summary>The scene's name and every active Text.</summary>
	static string Screen()
	{
		// FindObjectsOfType returns components of active objects only, so Texts under an inactive
		// panel are not listed.
		StringBuilder s = new StringBuilder("[" + Application.loadedLevelName + "]\n");
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
			s.Append(t.name + ": " + t.text + "\n");
		return s.ToString();
	}
}
