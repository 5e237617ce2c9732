// A plain stand-in for the Unity engine, which can't run here: the members that the scripts call,
// and the hooks by which a host builds a level and runs its frames. A played sound is a line of output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static GameObject Instantiate(GameObject original)
		{
			// Copies only each component's public fields, shallowly, and no children, unlike
			// Unity, which clones the whole hierarchy.
			GameObject clone = new GameObject(original.name + "(Clone)", original._components.Select(c => c.GetType()).ToArray());
			for (int i = 0; i < clone._components.Count; i++)
				foreach (FieldInfo field in original._components[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					field.SetValue(clone._components[i], field.GetValue(original._components[i]));
			clone.SetActive(original._active);
			return clone;
		}

		public static void Destroy(GameObject obj)
		{
			// Removes the object at once, unlike Unity, which destroys it after the current
			// frame's updates.
			obj.transform.SetParent(null);
			GameObject._scene.Remove(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Component => GameObject._scene.Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		internal static List<GameObject> _scene = new();
		internal List<Component> _components = new();
		internal bool _active = true;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_scene.Add(this);
			if (!components.Any(t => typeof(Transform).IsAssignableFrom(t)))
				AddComponent(typeof(Transform));
			foreach (Type type in components)
				AddComponent(type);
		}

		public Transform transform => GetComponent<Transform>();
		public bool activeInHierarchy => _active && _scene.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			_components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() where T : Component => _components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value)
		{
			_active = value;
			Wake();
		}

		internal void Wake()
		{
			if (activeInHierarchy)
				foreach (MonoBehaviour behaviour in _components.OfType<MonoBehaviour>().Where(b => !b._awoken).ToArray())
				{
					behaviour._awoken = true;
					Engine.Call(behaviour, "Awake");
				}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		/// <summary>
		/// Searches inactive children too, unlike Unity, whose default skips components on inactive
		/// objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? transform._children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool _started;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field: moving a parent leaves its children where they are, unlike Unity, where
		/// child positions follow the parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> _children = new();

		public Transform parent { get; private set; }
		public int childCount => _children.Count;
		public Transform GetChild(int index) => _children[index];

		public void SetParent(Transform newParent)
		{
			parent?._children.Remove(this);
			parent = newParent;
			newParent?._children.Add(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector3 anchoredPosition3D;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		/// <summary>
		/// Prints raw values such as (0, -1, 0), while Unity rounds to fixed decimals.
		/// </summary>
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			System.Numerics.Quaternion q = System.Numerics.Quaternion.Slerp(new(a.x, a.y, a.z, a.w), new(b.x, b.y, b.z, b.w), Math.Clamp(t, 0, 1));
			return new Quaternion(q.X, q.Y, q.Z, q.W);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
	}

	public class AnimationCurve
	{
		float _timeStart, _valueStart, _timeEnd, _valueEnd;

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve { _timeStart = timeStart, _valueStart = valueStart, _timeEnd = timeEnd, _valueEnd = valueEnd };
		public float Evaluate(float time) => _valueStart + (_valueEnd - _valueStart) * Math.Clamp((time - _timeStart) / (_timeEnd - _timeStart), 0, 1);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		static System.Random _random = new System.Random();

		public static float value => (float)_random.NextDouble();
		public static int Range(int min, int max) => _random.Next(min, max);
		/// <summary>
		/// Never returns max, unlike Unity's float Range, which includes it.
		/// </summary>
		public static float Range(float min, float max) => min + (max - min) * value;
	}

	public class WaitForSeconds
	{
		internal float _seconds;

		public WaitForSeconds(float seconds) => _seconds = seconds;
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class Sprite : Object { }

	public class AudioClip : Object
	{
		public float length;
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public class ParticleSystem : Component
	{
		public MainModule main = new();
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		public class MainModule
		{
			public float duration = 5;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float time, spatialBlend, minDistance = 1, maxDistance = 500;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			time = 0;
			Debug.Log("play " + clip.name + " at " + transform.position + (loop ? " looping" : ""));
		}

		public void Stop()
		{
			isPlaying = false;
			Debug.Log("stop " + clip.name);
		}

		void Update()
		{
			if (isPlaying && (time += Time.deltaTime) >= clip.length)
			{
				isPlaying = loop;
				time = loop ? time % clip.length : 0;
			}
		}
	}

	public static class Resources
	{
		internal static List<(string path, Object asset)> _assets = new();

		/// <summary>A GameObject put here is a prefab, out of the scene.</summary>
		public static void Add(string path, Object asset)
		{
			_assets.Add((path, asset));
			GameObject._scene.Remove(asset as GameObject);
		}

		public static T[] LoadAll<T>(string path) where T : Object => _assets.Where(a => a.path.StartsWith(path)).Select(a => a.asset).OfType<T>().ToArray();
	}

	public static class Input
	{
		internal static HashSet<string> _pressed = new();

		public static void PressButton(string buttonName) => _pressed.Add(buttonName);
		/// <summary>
		/// An undefined button name gives false here, unlike Unity, which throws.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => _pressed.Contains(buttonName);
	}

	public static class Engine
	{
		static List<(MonoBehaviour owner, IEnumerator routine, int frame, float resumeAt)> _routines = new();
		static int _frame;

		public static void Reset()
		{
			GameObject._scene.Clear();
			_routines.Clear();
			Resources._assets.Clear();
			SceneManagement.SceneManager.loadedScene = -1;
		}

		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			_frame++;
			GameObject[] scene = GameObject._scene.ToArray();
			foreach (GameObject gameObject in scene)
				gameObject.Wake();
			foreach (Behaviour behaviour in scene.SelectMany(g => g._components.OfType<Behaviour>()).ToArray())
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					if (!behaviour._started)
						Call(behaviour, "Start");
					behaviour._started = true;
					Call(behaviour, "Update");
				}
			foreach (var routine in _routines.ToArray())
				if (!routine.owner.gameObject.activeInHierarchy)
					_routines.Remove(routine);
				else if (routine.frame < _frame && routine.resumeAt <= Time.time)
				{
					_routines.Remove(routine);
					Resume(routine.owner, routine.routine);
				}
			Input._pressed.Clear();
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				_routines.Add((owner, routine, _frame, Time.time + ((routine.Current as WaitForSeconds)?._seconds ?? 0)));
		}

		internal static void Call(Component component, string method) => component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public RectTransform rectTransform => GetComponent<RectTransform>();
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The host's record of the scene last asked for; -1 before any.</summary>
		public static int loadedScene = -1;

		public static void LoadSceneAsync(int sceneBuildIndex)
		{
			// Only records and logs the index, while Unity loads the scene and unloads the current
			// one.
			loadedScene = sceneBuildIndex;
			Debug.Log("load scene " + sceneBuildIndex);
		}
	}
}
