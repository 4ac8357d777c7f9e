// Stand-in for the Unity player: loads the first scene, runs the frame loop, and takes its screen, touches and keys from the console.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>
/// A background thread queues each console line and queues quit when input ends; Step drains the
/// queue on the frame loop until a wait time or quit stops it. Commands reach their target by a
/// slash path of active children under the UI root, where a name shared by several active siblings
/// gets #n, the same steps PrintScreen writes.
/// </summary>
public static class Program
{
	static readonly ConcurrentQueue<string> _Commands = new ConcurrentQueue<string>();
	static DateTime _WaitUntil;
	static bool _Quit;
	static bool _Amazon;

	static void Main(string[] args)
	{
		int p = Array.IndexOf(args, "--platform");
		if (p >= 0 && p + 1 < args.Length)
			Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[p + 1], true);

		_Amazon = Array.IndexOf(args, "--amazon") >= 0;
		UnityPlayer.SceneBuilder = BuildScene;
		BuildScene(0);

		new Thread(ReadCommands) { IsBackground = true }.Start();
		UnityPlayer.Run(Step);
	}

	// The first scene holds objects of this slice; of the main scene (an engine scene that is not written) only its buildings.
	static void BuildScene(int level)
	{
		if (level == (int)MySystemManager.LevelLevel.Scene) BuildBuildings();
		if (level != (int)MySystemManager.LevelLevel.Launcher) return;
		new GameObject("MyLauncher").AddComponent<MyLauncher>();
		GameObject staticUI = new GameObject("StaticGameUI");
		if (_Amazon)
			staticUI.AddComponent<O4GameAmazon>();
		else
			staticUI.AddComponent<O4GameEventListener>();
	}

	// One building for each shop; the control shows it while its shop is there.
	public static void BuildBuildings()
	{
		GameObject scene = new GameObject("SceneBuildingControl");
		scene.SetActive(false);
		SceneBuildingControl control = scene.AddComponent<SceneBuildingControl>();
		control.Shops = new[] { ShopID.General, ShopID.Arena, ShopID.Tower, ShopID.Mystery };
		control.Buildings = Array.ConvertAll(control.Shops, id => new GameObject(id.ToString()));
		scene.SetActive(true);
	}

	static void ReadCommands()
	{
		string line;
		while ((line = Console.ReadLine()) != null)
			_Commands.Enqueue(line);
		_Commands.Enqueue("quit");
	}

	// Runs on the frame loop thread before each frame.
	static bool Step()
	{
		string line;
		while (!_Quit && DateTime.UtcNow >= _WaitUntil && _Commands.TryDequeue(out line))
		{
			try
			{
				Execute(line.Trim());
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
		return !_Quit;
	}

	static void Execute(string line)
	{
		if (line.Length == 0 || line[0] == '#') return;
		string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "screen": PrintScreen(); break;
			case "click": Find<tk2dUIItem>(rest).SimulateClick(); break;
			case "down": Find<tk2dUIItem>(rest).SimulateDown(); break;
			case "up": Find<tk2dUIItem>(rest).SimulateUp(); break;
			case "drag":
				string[] drag = rest.Split(' ');
				tk2dUIItem dragged = Find<tk2dUIItem>(string.Join(" ", drag, 0, drag.Length - 2));
				Input.SimulateTouchAt(Vector3.zero);
				dragged.SimulateDown();
				Input.SimulateTouchAt(new Vector3(float.Parse(drag[drag.Length - 2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(drag[drag.Length - 1], System.Globalization.CultureInfo.InvariantCulture), 0));
				dragged.SimulateUp();
				break;
			case "type": Find<tk2dUITextInputEx>(words[1]).SimulateType(words.Length > 2 ? words[2] : string.Empty); break;
			case "key": Input.SimulateKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
			case "send":
				GameObject target = GameObject.Find(words[1]);
				string[] call = words[2].Split(new[] { ' ' }, 2);
				if (call.Length > 1) target.SendMessage(call[0], Argument(target, call[0], call[1]));
				else target.SendMessage(call[0]);
				break;
			case "open": mySingleton<MyUIManager>.Instance.UI_Control.ShowUI((UIConfig)Enum.Parse(typeof(UIConfig), words[1])); break;
			case "wait": _WaitUntil = DateTime.UtcNow.AddSeconds(double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "quit": _Quit = true; break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
	}

	// The text as the type of the method's parameter (an enum by name or number), as a scene's caller passes it.
	static object Argument(GameObject target, string method, string text)
	{
		foreach (MonoBehaviour behaviour in target.GetComponentsInChildren<MonoBehaviour>())
			foreach (MethodInfo m in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == method && m.GetParameters().Length == 1)
				{
					Type type = m.GetParameters()[0].ParameterType;
					return type.IsEnum ? Enum.Parse(type, text, true) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
				}
		return text;
	}

	static Transform Root
	{
		get { return mySingleton<MyUIManager>.Instance.UIRoot.transform; }
	}

	// A child's path step is its name, with "#n" added for the n-th of several active siblings of that name.
	static string PathStep(Transform child)
	{
		Transform parent = child.parent;
		int index = 0, count = 0;
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform t = parent.GetChild(i);
			if (t.name != child.name || !t.gameObject.activeSelf) continue;
			if (t == child) index = count;
			count++;
		}
		return count > 1 ? child.name + "#" + index : child.name;
	}

	static T Find<T>(string path) where T : Component
	{
		Transform node = Root;
		foreach (string step in path.Split('/'))
		{
			Transform next = null;
			for (int i = 0; i < node.childCount && next == null; i++)
			{
				Transform t = node.GetChild(i);
				if (t.gameObject.activeSelf && PathStep(t) == step) next = t;
			}
			if (next == null) throw new Exception("no object at " + path);
			node = next;
		}
		T component = node.GetComponent<T>();
		if (component == null) throw new Exception("no " + typeof(T).Name + " at " + path);
		return component;
	}

	// The screens of the layers first, bottom to top, then the other parts on the root (main menu, tints, notices).
	static void PrintScreen()
	{
		List<Transform> order = new List<Transform>();
		foreach (UILayer layer in mySingleton<MyUIManager>.Instance.UI_Control.Layers)
			foreach (UIBase ui in layer.UIList)
				order.Add(ui.transform);
		for (int i = 0; i < Root.childCount; i++)
			if (!order.Contains(Root.GetChild(i)))
				order.Add(Root.GetChild(i));
		foreach (Transform t in order)
		{
			if (!t.gameObject.activeSelf) continue;
			Console.WriteLine("== " + t.name);
			Print(t, PathStep(t));
		}
		if (SceneBuildingControl.Instance != null)
		{
			Console.WriteLine("== SceneBuildingControl");
			foreach (GameObject building in SceneBuildingControl.Instance.Buildings)
				if (building.activeSelf) Console.WriteLine("  " + building.name + " [building]");
		}
	}

	static void Print(Transform node, string path)
	{
		if (!node.gameObject.activeSelf) return;
		tk2dTextMesh tk2dText = node.GetComponent<tk2dTextMesh>();
		TextMesh textMesh = node.GetComponent<TextMesh>();
		string label = tk2dText != null ? tk2dText.text : textMesh != null ? textMesh.text : null;
		if (label != null) Console.WriteLine("  " + path + ": " + label.TrimEnd('\n').Replace("\n", "\n      "));
		tk2dBaseSprite sprite = node.GetComponent<tk2dBaseSprite>();
		if (sprite != null && sprite.CurrentSprite != null) Console.WriteLine("  " + path + " [sprite]: " + sprite.CurrentSprite.name);
		if (node.GetComponent<tk2dUIItem>() != null) Console.WriteLine("  " + path + " [button]");
		tk2dUITextInputEx input = node.GetComponent<tk2dUITextInputEx>();
		if (input != null) Console.WriteLine("  " + path + " [input]: " + input.Text);
		for (int i = 0; i < node.childCount; i++)
			Print(node.GetChild(i), path + "/" + PathStep(node.GetChild(i)));
	}
}
