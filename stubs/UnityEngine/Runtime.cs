// Stand-in for the Unity engine: time, input, application, screen, camera, logging, layers, and
// the animation, audio, particle and rendering components as plain data (nothing is shown or heard).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Scaled by timeScale; fixedDeltaTime while the fixed steps run.</summary>
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float time { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		None, Return, KeypadEnter, Escape, Space, Mouse0, Mouse1
	}

	/// <summary>Fed by the host through Engine.Press, Release and Mouse; a press or release shows for one frame.</summary>
	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>();
		internal static readonly HashSet<string> down = new HashSet<string>();
		internal static readonly HashSet<string> up = new HashSet<string>();

		public static Vector3 mousePosition { get; internal set; }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("Mouse" + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains("Mouse" + button); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static int levelCount { get { return Engine.levels.Count; } }

		/// <summary>The scene is cleared at the end of the frame and level index is built.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		public static void Quit() { Engine.quit = true; }
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	/// <summary>Orthographic only: it maps screen pixels onto its view rectangle.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		/// <summary>The camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			float halfHeight = orthographicSize;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return transform.position + transform.right * ((point.x / Screen.width * 2 - 1) * halfWidth)
				+ transform.up * ((point.y / Screen.height * 2 - 1) * halfHeight) + transform.forward * point.z;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		/// <summary>There is no renderer, so nothing is drawn.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public struct LayerMask
	{
		/// <summary>The engine's built-in layers; the host names the user layers (Engine.SetLayer).</summary>
		internal static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI",
			null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null };

		/// <summary>-1 for an unknown name.</summary>
		public static int NameToLayer(string layerName) { return layerName == null ? -1 : Array.IndexOf(names, layerName); }
	}

	/// <summary>Keeps the parameters it is given; there is no animation.</summary>
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	/// <summary>Plays nothing: a source is playing from Play until Stop, and a clip played at a point
	/// is an object "One shot audio" that lasts as long as the clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		private float played = -1;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject o = new GameObject("One shot audio");
			o.transform.position = position;
			AudioSource source = o.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.played = 0;
			source.Play();
		}

		private void Update()
		{
			if (played >= 0)
			{
				played += Time.deltaTime;
				if (played >= clip.length)
				{
					Destroy(gameObject);
				}
			}
		}
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;
	}

	public class Texture2D : Object { }

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);

		public Material() { }

		public Material(Material source) { color = source.color; }
	}

	/// <summary>material is this renderer's own copy of sharedMaterial, made on first use.</summary>
	public class Renderer : Component
	{
		public Material sharedMaterial;
		private Material instance;

		public Material material
		{
			get { return instance ?? (instance = sharedMaterial == null ? new Material() : new Material(sharedMaterial)); }
		}
	}
}
