// Stand-in for the Unity engine, which cannot run here: written from what the scripts in src/ call,
// not from the engine's code. This file: time, input, levels, log, GUI and the components that draw
// or play, which here only keep their values (nothing is drawn, no sound or clip is played).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>One fixed step per frame.</summary>
	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public enum KeyCode
	{
		F
	}

	/// <summary>Axes are held until changed; button and key downs last until the end of the next frame.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> buttonsDown = new HashSet<string>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static float GetAxis(string axisName)
		{
			return axes.TryGetValue(axisName, out float value) ? value : 0;
		}

		public static bool GetButtonDown(string buttonName)
		{
			return buttonsDown.Contains(buttonName);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		// The driver's side: the player's hands.
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static void PressButton(string buttonName)
		{
			buttonsDown.Add(buttonName);
		}

		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		internal static void EndFrame()
		{
			buttonsDown.Clear();
			keysDown.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			axes.Clear();
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>At the end of the frame the scene is emptied and loadedLevelName is set.</summary>
		public static void LoadLevel(string name)
		{
			Scene.levelToLoad = name;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	public static class GUI
	{
		public static Color color { get; set; }

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		/// <summary>No sound device: writes a line naming the clip.</summary>
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("PlayOneShot " + clip.name);
		}
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor { get; set; }
	}

	public class SpriteRenderer : Component
	{
		public Color color { get; set; }
	}

	/// <summary>Keeps its parameters; no clip is played, so triggers stay set.</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }

		public float GetFloat(string name)
		{
			return parameters.TryGetValue(name, out object value) ? (float)value : 0;
		}

		/// <summary>A bool or a trigger that is set.</summary>
		public bool GetBool(string name)
		{
			return parameters.TryGetValue(name, out object value) && (bool)value;
		}

		internal override void Copied()
		{
			parameters = new Dictionary<string, object>(parameters);
		}
	}
}
