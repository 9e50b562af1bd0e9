// Stand-in for the Unity engine: only the members that src/MelteTia.cs and the host call.
// What has no screen or speaker here prints one line; the host (example/Host.cs) sets the clock, input and level.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object { public string name; }
	public class Texture2D : Object { }
	public class AudioClip : Object { public float length; }
	public class Material { public Color color; }
	public class Renderer { public Material material = new Material(); }
	public class Transform { public Vector3 position; }
	public class GameObject
	{
		public Renderer renderer = new Renderer();
		public Transform transform = new Transform();
	}

	public record WaitForSeconds(float seconds);

	public static class Time { public static float time; }

	public class MonoBehaviour
	{
		public static List<(float due, IEnumerator routine)> routines = new();
		public GameObject gameObject = new GameObject();
		public Transform transform => gameObject.transform;

		/// <summary>
		/// A routine that yields anything other than WaitForSeconds, null included, is due at once
		/// and can resume in the same frame's RunDue, unlike Unity, where yield null waits for the
		/// next frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Resume(routine);

		static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
		}

		// Goes on with each routine whose wait is over; the host calls it once a frame.
		public static void RunDue()
		{
			foreach (var due in routines.Where(r => r.due <= Time.time + 0.001f).ToList())
			{
				routines.Remove(due);
				Resume(due.routine);
			}
		}
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => new Vector3();
		public float sqrMagnitude => x * x + y * y + z * z;
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color black => new Color(0, 0, 0, 1);
		public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
	}

	public record struct Rect(float x, float y, float width, float height)
	{
		public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public class GUIStyle { public static GUIStyle none = new GUIStyle(); }

	public static class GUI
	{
		public static List<string> drawn = new();
		/// <summary>
		/// Draws nothing and adds nothing to drawn, unlike Unity, which draws a box with the text.
		/// </summary>
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, Texture2D image, GUIStyle style)
		{
			DrawTexture(position, image);
			return Input.touch is Vector3 touch && position.Contains(touch);
		}
		public static void DrawTexture(Rect position, Texture2D image) => drawn.Add(image.name);
	}

	public static class Screen { public static int width = 1080, height = 1920; }

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 acceleration;
		public static Vector3? touch;
		public static bool escape;
		/// <summary>
		/// Ignores the key and returns the escape flag, unlike Unity, which reports only whether
		/// the named key went down this frame.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => escape;
	}

	public enum SystemLanguage { English, Russian }

	public static class Application
	{
		public static string level;
		public static bool quit;
		public static SystemLanguage systemLanguage => CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
		public static void OpenURL(string url) => Console.WriteLine("Open " + url);
		public static void LoadLevel(string name) { Console.WriteLine("Load " + name); level = name; }
		public static void Quit() { Console.WriteLine("Quit"); quit = true; }
	}

	public static class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("Play " + clip.name);
	}

	public static class Handheld
	{
		public static void Vibrate() => Console.WriteLine("Vibrate");
	}

	public static class Random
	{
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	// Keeps its int values across runs, as a phone does: in one plain file beside the program.
	public static class PlayerPrefs
	{
		public static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> Load() => File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new();
		public static int GetInt(string key) => Load().GetValueOrDefault(key);
		public static bool HasKey(string key) => Load().ContainsKey(key);
		public static void SetInt(string key, int value)
		{
			var values = Load();
			values[key] = value;
			File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}
}
