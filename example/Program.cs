// Example host: does the engine's part for the scripts in src/. It loads a cloud save through
// Loading, opens the named viewer level, feeds one input frame a line of standard input and prints
// what the scripts computed.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// The viewer levels as the engine would load them: the scene objects that the scripts look up or
/// are given in the inspector. Prefabs are blank objects.
/// </summary>
public static class Levels {

	public static void Register (bool mobileInput) {
		Screen.width = 1600;
		Screen.height = 1000;
		Time.deltaTime = 0.02f;
		Engine.levels["ar"] = () => {
			new GameObject ("ImageTarget");
			Dragon dragon = new GameObject ("Dragon").AddComponent<Dragon> ();
			dragon.baby = new GameObject ("baby");
			dragon.teen = new GameObject ("teen");
			dragon.adult = new GameObject ("adult");
		};
		Engine.levels["regular"] = () => {
			DragonRegular dragon = new GameObject ("DragonRegular").AddComponent<DragonRegular> ();
			dragon.baby = new GameObject ("baby_regular");
			dragon.teen = new GameObject ("teen_regular");
			dragon.adult = new GameObject ("adult2_regular");
			GameCamera orbit = MainCamera (new Vector3 (0, 10, -20), 40).AddComponent<GameCamera> ();
			orbit.target = dragon.transform;
			orbit.mobileInput = mobileInput;
		};
		Engine.levels["touch"] = () => MainCamera (new Vector3 (0, 20.17f, -54.8f), 20.17f).AddComponent<TouchCamera> ();
	}

	static GameObject MainCamera (Vector3 position, float pitch) {
		GameObject main = new GameObject ("Main Camera");
		main.AddComponent<Camera> ();
		main.transform.position = position;
		main.transform.rotation = Quaternion.Euler (pitch, 0, 0);
		return main;
	}

	/// <summary>
	/// Sets one frame's input from a line: "mouse DX DY", "touch X Y DX DY [X Y DX DY]",
	/// "marker X Y Z", or nothing.
	/// </summary>
	public static void Feed (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string kind = words.Length > 0 ? words[0] : "";
		float[] n = words.Skip (1).Select (word => float.Parse (word, CultureInfo.InvariantCulture)).ToArray ();
		Input.axes["Mouse X"] = kind == "mouse" ? n[0] : 0;
		Input.axes["Mouse Y"] = kind == "mouse" ? n[1] : 0;
		Input.touches = kind == "touch" ? Enumerable.Range (0, n.Length / 4).Select (i => Finger (n, i * 4)).ToArray () : new Touch[0];
		if (kind == "marker")
			GameObject.Find ("ImageTarget").transform.position = new Vector3 (n[0], n[1], n[2]);
		else if (kind != "" && kind != "mouse" && kind != "touch")
			throw new FormatException ("unknown input: " + line);
	}

	static Touch Finger (float[] n, int at) {
		Touch touch = new Touch ();
		touch.position = new Vector2 (n[at], n[at + 1]);
		touch.deltaPosition = new Vector2 (n[at + 2], n[at + 3]);
		touch.phase = n[at + 2] != 0 || n[at + 3] != 0 ? TouchPhase.Moved : TouchPhase.Stationary;
		return touch;
	}
}

public static class Program {

	public static int Main (string[] args) {
		string[] files = args.Where (arg => arg != "--mobile").ToArray ();
		Levels.Register (args.Contains ("--mobile"));
		if (files.Length < 2 || !Engine.levels.ContainsKey (files[0])) {
			Console.Error.WriteLine ("usage: example ar|regular|touch CLOUD.json [DEVICE.json] [--mobile]");
			return 2;
		}
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayGamesPlatform.Instance.CloudCopies[0] = File.ReadAllBytes (files[1]);
		if (files.Length > 2)
			PlayGamesPlatform.Instance.DeviceCopies[0] = File.ReadAllBytes (files[2]);
		Console.WriteLine ("screen {0}x{1}, frame time {2} s", Screen.width, Screen.height, Time.deltaTime);

		new GameObject ("Loading").AddComponent<Loading> ().level = files[0];
		while (Application.loadedLevelName != files[0])
			Engine.Frame ();
		int baseColor = PlayerPrefs.GetInt ("baseColor"), partsColor = PlayerPrefs.GetInt ("partsColor");
		Console.WriteLine ("baseColor {0} #{0:X6}, partsColor {1} #{1:X6}, stadium {2}", baseColor, partsColor, PlayerPrefs.GetString ("stadium"));

		Engine.Frame ();
		Print ("level " + files[0] + " started");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Levels.Feed (line);
			Engine.Frame ();
			Print ("frame: " + line);
		}
		return 0;
	}

	static void Print (string title) {
		Console.WriteLine (title);
		GameObject dragon = Engine.objects.Find (found => found.name.EndsWith ("(Clone)"));
		if (dragon) {
			Transform pose = dragon.transform;
			Console.WriteLine ("  dragon {0}, parent {1}, position {2}, scale {3}, angles {4}", dragon.name, pose.parent ? pose.parent.gameObject.name : "none",
				pose.position.ToString ("F2"), pose.localScale.ToString ("F2"), pose.eulerAngles.ToString ("F2"));
		}
		GameObject main = GameObject.Find ("Main Camera");
		if (main) {
			Camera camera = main.GetComponent<Camera> ();
			Console.WriteLine ("  camera position {0}, angles {1}, field of view {2:F2}, orthographic size {3:F2}",
				main.transform.position.ToString ("F2"), main.transform.eulerAngles.ToString ("F2"), camera.fieldOfView, camera.orthographicSize);
		}
	}
}
