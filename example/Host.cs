// Host program: does the Unity engine's part for the scripts of src/MelteTia.cs on the stand-in stubs/UnityEngine.cs.
// It builds a scene's one object as the editor would, with blank placeholder art, and runs frames on the commands of standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	static MonoBehaviour script;
	static int frames;

	static Texture2D Art(string name) => new Texture2D { name = name };
	static AudioClip Sound(string name, float length = 0) => new AudioClip { name = name, length = length };
	/// <summary>
	/// Makes 21 items named name plus 0 to 20, e.g. "ENG text 0" to "ENG text 20".
	/// </summary>
	static T[] TwentyOne<T>(Func<string, T> make, string name) => Enumerable.Range(0, 21).Select(i => make(name + i)).ToArray();

	public static MonoBehaviour Build(string scene) => scene.ToLowerInvariant() switch
	{
		"splash" => new Splash { Logo = Art("logo") },
		"multilang" => new MultiLang { langTexture = new[] { Art("RUS"), Art("ENG") } },
		"1scen" => new BollScript
		{
			ballTexture = Art("ball"),
			textTextureENG = TwentyOne(Art, "ENG text "),
			textTextureRUS = TwentyOne(Art, "RUS text "),
			langTexture = Art("lang"),
			soundToTap = Sound("tap sound", 0.5f),
			soundToShake = Sound("shake sound"),
			engVoice = TwentyOne(name => Sound(name), "ENG voice "),
			rusVoice = TwentyOne(name => Sound(name), "RUS voice "),
			voiceButtonTexture = new[] { Art("voice off"), Art("voice on"), Art("store") },
			background = new GameObject(),
			blueColor = new Color(0, 0, 1, 1),
			greenColor = new Color(0, 1, 0, 1),
			orangeColor = new Color(1, 0.5f, 0, 1),
			redColor = new Color(1, 0, 0, 1),
		},
		_ => throw new ArgumentException("No scene " + scene),
	};

	/// <summary>
	/// A missing or non-public method is skipped, since GetMethod then gives null; a method that
	/// takes parameters would make Invoke throw.
	/// </summary>
	static void Call(string method) => script.GetType().GetMethod(method)?.Invoke(script, null);

	// One frame: the level asked for last frame is built, then Start, Update, the coroutines that are due and OnGUI.
	static void Frame(Vector3? touch = null, float shake = 0, bool back = false)
	{
		// Post-increment puts the first frame at time 0 and steps 1/60 s, so frame 60 runs at 1.0.
		Time.time = frames++ / 60f;
		Input.touch = touch;
		Input.acceleration = new Vector3(shake, 0, -1);
		Input.escape = back;
		// Cleared every frame, so "look" lists only what the last OnGUI drew.
		GUI.drawn.Clear();
		// A load asked in one frame is built only at the start of the next, and the old scene's
		// coroutines are dropped so they never resume on the new script.
		if (Application.level != null)
		{
			script = Build(Application.level);
			Application.level = null;
			MonoBehaviour.routines.Clear();
			Call("Start");
		}
		Call("Update");
		MonoBehaviour.RunDue();
		Call("OnGUI");
	}

	public static void Main(string[] args)
	{
		// The first argument names the scene, Splash when none is given.
		Application.level = args.FirstOrDefault() ?? "Splash";
		Application.quit = false;
		Frame();
		for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
			// A blank line or an unknown word runs no frame.
			switch (words.FirstOrDefault())
			{
				case "touch": Frame(touch: new Vector3(Number(1), Number(2), 0)); break;
				case "shake": Frame(shake: 3); break;
				case "back": Frame(back: true); break;
				// The seconds round to whole frames: "wait 0.9" runs 54.
				case "wait": for (var n = Math.Round(Number(1) * 60); n-- > 0;) Frame(); break;
				case "look": Console.WriteLine(string.Join(", ", GUI.drawn) + (script is BollScript ball ? " on " + ball.background.renderer.material.color : "")); break;
			}
		}
	}
}
