// Stand-in for the Unity engine: only what src/ and example/ call. The start builds the scenes and
// prefabs; Time.Pass is the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
public class Object {
	public string name;
	internal Object Copy() => (Object)MemberwiseClone();
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject copy = ((GameObject)original).Clone();
		copy.transform.position = position;
		SceneManager.loaded.Add(copy);
		return copy;
	}
	/// <summary>
	/// This removes the object from the scene list at once, unlike Unity, which destroys it after
	/// the current frame.
	/// </summary>
	public static void Destroy(Object obj) => SceneManager.loaded.Remove((GameObject)obj);
}

public class GameObject : Object {
	public string tag = "Untagged";
	public bool activeSelf = true;
	public Transform transform;
	public List<Component> components;
	public List<GameObject> children = new();
	public GameObject(string name, params Type[] types) {
		this.name = name;
		components = types.Prepend(typeof(Transform)).Select(t => (Component)Activator.CreateInstance(t)).ToList();
		components.ForEach(c => c.gameObject = this);
		transform = GetComponent<Transform>();
	}
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	/// <summary>
	/// This only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the
	/// object's behaviours.
	/// </summary>
	public void SetActive(bool value) => activeSelf = value;
	public bool CompareTag(string tag) => this.tag == tag;
	public void SendMessage(string method, object value = null) {
		foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) behaviour.Call(method, value);
	}
	internal GameObject Clone() {
		GameObject copy = (GameObject)Copy();
		copy.components = components.Select(c => (Component)c.Copy()).ToList();
		copy.components.ForEach(c => c.gameObject = copy);
		copy.children = children.Select(c => c.Clone()).ToList();
		copy.transform = copy.GetComponent<Transform>();
		return copy;
	}
	static IEnumerable<GameObject> Active(IEnumerable<GameObject> all) => all.Where(g => g.activeSelf).SelectMany(g => Active(g.children).Prepend(g));
	public static GameObject[] FindGameObjectsWithTag(string tag) => Active(SceneManager.loaded).Where(g => g.tag == tag).ToArray();
	public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
	public static void Broadcast(string method) {
		foreach (GameObject g in Active(SceneManager.loaded).ToArray()) g.SendMessage(method);
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}
public class Transform : Component { public Vector3 position; }
public class Behaviour : Component { public bool enabled = true; }
public class MonoBehaviour : Behaviour {
	internal static List<(float due, MonoBehaviour target, string method)> invokes = new();
	public void Invoke(string method, float time) => invokes.Add((Time.time + time, this, method));
	internal void Call(string method, object value) =>
		GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			?.Invoke(this, value == null ? null : new[] { value });
}

public static class Time {
	/// <summary>
	/// Every frame here lasts 1/64 s, so waits are counted in whole frames, unlike Unity, where
	/// frame time varies.
	/// </summary>
	public static float time, deltaTime = 1f / 64;
	public static void Pass(float seconds) {
		for (float end = time + seconds; time < end;) {
			time += deltaTime;
			foreach (var invoke in MonoBehaviour.invokes.FindAll(i => i.due <= time)) {
				MonoBehaviour.invokes.Remove(invoke);
				invoke.target.Call(invoke.method, null);
			}
			GameObject.Broadcast("Update");
		}
	}
}

public struct Vector2 { public static Vector2 zero; }
public struct Quaternion { public static Quaternion identity; }
public record struct Vector3(float x, float y, float z) {
	public static Vector3 zero;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
	// a critically damped spring towards target; velocity carries its speed from frame to frame
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime) {
		float w = 2 / smoothTime;
		velocity = velocity + ((target + current * -1) * (w * w) + velocity * (-2 * w)) * Time.deltaTime;
		return current + velocity * Time.deltaTime;
	}
	public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}
public record struct Color(float r, float g, float b);

public class Camera : Behaviour {
	public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
}
public class Canvas : Behaviour { }
public class Collider2D : Behaviour { }
public class Rigidbody2D : Component { public Vector2 velocity; public bool simulated = true; }
public class SpriteRenderer : Component { public Color color; }
public class AudioClip : Object { }
public class AudioSource : Behaviour {
	public AudioClip clip;
	public void Play() => Debug.Log("sound: " + clip.name);
}

public static class Resources {
	public static Dictionary<string, Object> prefabs = new();
	public static Object Load(string path) => prefabs.GetValueOrDefault(path);
}
public static class Application { public static string persistentDataPath; }
public static class PlayerPrefs {
	// KEY=VALUE lines
	public static int GetInt(string key, int defaultValue) {
		string file = Path.Combine(Application.persistentDataPath, "playerprefs.txt");
		string line = File.Exists(file) ? File.ReadLines(file).FirstOrDefault(l => l.StartsWith(key + "=")) : null;
		return line == null ? defaultValue : int.Parse(line.Substring(key.Length + 1));
	}
}
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public static class Random {
	static System.Random random = new();
	public static int Range(int min, int max) => random.Next(min, max);
}
public static class Social {
	public static void ReportScore(long score, string board, Action<bool> callback) {
		Debug.Log("leaderboard: not signed in");
		// This always reports failure, unlike Unity, where the result comes from the active social
		// platform.
		callback(false);
	}
}
}

namespace UnityEngine.UI {
public class Text : Behaviour { public string text = ""; }
}

namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine.SceneManagement {
public static class SceneManager {
	// the build's scenes by index, set by the start
	public static Action[] scenes;
	public static List<GameObject> loaded = new();
	public static void LoadScene(int index) {
		loaded.Clear();
		MonoBehaviour.invokes.Clear();
		scenes[index]();
		// The new scene is built and gets Awake and Start at once, unlike Unity, where LoadScene
		// finishes in the next frame.
		GameObject.Broadcast("Awake");
		GameObject.Broadcast("Start");
	}
}
}
