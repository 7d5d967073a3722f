// Stand-in for the Unity engine: only the members that src/ calls, and the frame loop that the engine runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static Object FindObjectOfType(Type type)
		{
			return Engine.All<Object>().FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal List<Routine> routines = new List<Routine>();

		public void StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { it = routine, frame = Engine.frame };
			if (r.Step())
				routines.Add(r);
		}

		public void StopAllCoroutines()
		{
			routines.Clear();
		}

		internal void Call(string method, object value = null)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		internal void StepRoutines()
		{
			foreach (Routine r in routines.ToList())
				if (r.frame < Engine.frame && (r.wait -= Time.deltaTime) <= 0 && !r.Step())
					routines.Remove(r);
		}
	}

	class Routine
	{
		public IEnumerator it;
		public int frame;
		public float wait;

		public bool Step()
		{
			if (!it.MoveNext())
				return false;
			wait = it.Current is WaitForSeconds w ? w.seconds : 0;
			return true;
		}
	}

	public class GameObject
	{
		public string name;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(required.type.IsInstanceOfType))
					AddComponent(required.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			(c as MonoBehaviour)?.Call("Awake");
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Methods that no component has are skipped silently; Unity's SendMessage, with its
		/// default RequireReceiver option, logs an error instead.
		/// </summary>
		public void SendMessage(string method, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				b.Call(method, value);
		}
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public float farClipPlane = 1000;
		public float[] layerCullDistances = new float[32];
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public LightRenderMode renderMode;
	}

	public enum LightRenderMode { Auto, ForceVertex }

	public class Terrain : Behaviour { }

	public class Collider : Component { }

	public struct LayerMask
	{
		int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { }
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { C, PageUp, PageDown, Escape }

	public static class Input
	{
		internal static KeyCode[] keys = new KeyCode[0];

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class QualitySettings
	{
		public static int currentLevel { get; private set; } = 3;
		public static int pixelLightCount = 3;
		public static int shadowCascades = 4;
		public static float shadowDistance = 150;

		public static void IncreaseLevel() { SetLevel(currentLevel + 1); }
		public static void DecreaseLevel() { SetLevel(currentLevel - 1); }

		/// <summary>
		/// A level change here only copies the clamped level into pixelLightCount; Unity applies
		/// every setting of the chosen level from the project's quality list, shadowCascades and
		/// shadowDistance included.
		/// </summary>
		static void SetLevel(int level)
		{
			currentLevel = Math.Clamp(level, 0, 5);
			pixelLightCount = currentLevel;
		}
	}

	public static class Application
	{
		public static bool quitRequested;

		public static void Quit() { quitRequested = true; }
	}

	public static class GUI
	{
		/// <summary>
		/// Prints the text and ignores the position, where Unity draws the label on screen.
		/// </summary>
		public static void Label(Rect position, string text) { Console.WriteLine(text); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type type) { this.type = type; }
	}

	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static int frame;

		internal static IEnumerable<T> All<T>()
		{
			return objects.SelectMany(o => o.components).OfType<T>();
		}

		public static void Frame(float deltaTime, params KeyCode[] keys)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Input.keys = keys;
			List<MonoBehaviour> behaviours = All<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started).ToList())
			{
				b.started = true;
				b.Call("Start");
			}
			behaviours.ForEach(b => b.Call("Update"));
			// Only enabled behaviours step their coroutines, so disabling one pauses them here;
			// Unity keeps running coroutines when a MonoBehaviour is disabled.
			behaviours.ForEach(b => b.StepRoutines());
			foreach (Camera camera in All<Camera>().Where(c => c.enabled).ToList())
				Render(camera);
			behaviours.ForEach(b => b.Call("OnGUI"));
		}

		static void Render(Camera camera)
		{
			camera.gameObject.SendMessage("OnPreRender");
			IEnumerable<string> lights = All<Light>().Where(l => l.enabled).Select(l => $"{l.gameObject.name} {l.intensity} {l.renderMode}");
			Console.WriteLine($"{camera.gameObject.name}: pixelLights {QualitySettings.pixelLightCount} cascades {QualitySettings.shadowCascades} shadowDistance {QualitySettings.shadowDistance}"
				+ $" mask {camera.cullingMask} far {camera.farClipPlane} lights {string.Join(", ", lights)}");
			camera.gameObject.SendMessage("OnPostRender");
		}
	}
}
