// Stand-in for the Unity engine, not rebuilt: what src/ and a scene need, and Engine.Frame, the
// frame loop. Colliders are unit boxes; a rotation is its forward.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		/// <summary>
		/// Only a null test here; Unity's also gives false for destroyed objects.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new();
		internal readonly List<Component> components = new();
		public bool activeSelf = true;
		public Transform transform;
		public GameObject(string name) { this.name = name; all.Add(this); transform = AddComponent<Transform>(); }
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public static GameObject Find(string name) => all.FirstOrDefault(o => o.activeSelf && o.name == name);
		internal static IEnumerable<T> Active<T>() => all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		/// <summary>
		/// A message that no behaviour has a method for is silently skipped here; Unity by default
		/// logs an error.
		/// </summary>
		public void SendMessage(string method, object value) { foreach (var c in gameObject.components.OfType<MonoBehaviour>()) c.Call(method, value); }
		internal void Call(string method, params object[] args) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal readonly List<(IEnumerator routine, float at, int frame)> routines = new();
		/// <summary>
		/// Returns nothing, and a WaitForEndOfFrame resumes on the next frame here, not at the end
		/// of the current frame as in Unity.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0), Time.frameCount));
		}
	}

	public static class Engine
	{
		static double time;
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time = (float)(time += deltaTime);
			Time.frameCount++;
			var scripts = GameObject.Active<MonoBehaviour>();
			foreach (var s in scripts.Where(s => !s.started)) { s.started = true; s.Call("Start"); }
			foreach (var s in scripts) s.Call("Update");
			foreach (var s in scripts)
				foreach (var r in s.routines.Where(r => r.at <= Time.time && r.frame < Time.frameCount).ToList())
				{ s.routines.Remove(r); s.StartCoroutine(r.routine); }
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.LookRotation(Vector3.forward);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		public Vector3 TransformDirection(Vector3 v)
		{
			Vector3 f = rotation.forward, right = Vector3.Cross(Vector3.up, f).normalized;
			return right * v.x + Vector3.Cross(f, right) * v.y + f * v.z;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new(), up = new(0, 1, 0), forward = new(0, 0, 1);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public Vector3 normalized => this * (1 / MathF.Sqrt(x * x + y * y + z * z));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float s) => new(a.x * s, a.y * s, a.z * s);
		public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Quaternion
	{
		internal Vector3 forward;
		public static Quaternion LookRotation(Vector3 forward) => new() { forward = forward.normalized };
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
			LookRotation(a.forward + (b.forward - a.forward) * Math.Clamp(t, 0, 1));
	}

	public struct Bounds { public Vector3 center; }
	public struct RaycastHit { public Collider collider; }
	public class Collider : Component { public Bounds bounds => new() { center = transform.position }; }
	public class CharacterController : Collider { public bool isGrounded; }

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			var d = direction.normalized;
			hit = default;
			foreach (var c in GameObject.Active<Collider>())
			{
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3; i++)
				{
					float t1 = (c.bounds.center[i] - 0.5f - origin[i]) / d[i], t2 = (c.bounds.center[i] + 0.5f - origin[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > 0 && near <= far) { maxDistance = near; hit.collider = c; }
			}
			return hit.collider;
		}
	}

	public class Animator : Component
	{
		public readonly List<string> triggers = new();
		public readonly Dictionary<string, int> integers = new();
		/// <summary>
		/// Triggers just pile up in a list and drive no animation, unlike Unity's.
		/// </summary>
		public void SetTrigger(string name) => triggers.Add(name);
		public void SetInteger(string name, int value) => integers[name] = value;
	}

	/// <summary>
	/// isPlaying stays true once Play is called; Unity clears it when the clip ends.
	/// </summary>
	public class AudioSource : Component { public bool isPlaying; public void Play() => isPlaying = true; }
	public class AudioClip : Object { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float s) => seconds = s; }
	public class WaitForEndOfFrame { }
	public static class Time { public static float deltaTime, time; public static int frameCount; }
	public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }
	public struct Color { public static Color red; }

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Log(message);
		public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
	}
}

namespace UnityEngine.Events { }
namespace UnityEngine.UI { }

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }

	public static class SceneManager
	{
		static Scene active;
		public static Scene GetActiveScene() => active;
		/// <summary>
		/// Empties the object list at once and loads nothing; Unity completes the load on the next
		/// frame.
		/// </summary>
		public static void LoadScene(string name) { active = new Scene { name = name }; GameObject.all.Clear(); }
	}
}
