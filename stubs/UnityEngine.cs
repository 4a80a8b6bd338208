// A stand-in for the Unity engine's API (UnityEngine and UnityEngine.UI), not Unity: only the
// members that the scripts, the example and the tests call. It renders nothing; a frame is run
// by MonoBehaviour.RunFrame, the one member that Unity itself does not have.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3 (0, 1, 0);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public class GameObject
	{
		readonly List<Component> components = new List<Component> ();

		public GameObject ()
		{
			transform = AddComponent<Transform> ();
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour behaviour) MonoBehaviour.live.Add (behaviour);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Vector3 eulerAngles { get; set; }

		// Turns about the vertical line through point, the only axis the scripts turn about.
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			// The axis argument is ignored here, unlike Unity, which turns about any axis given.
			// eulerAngles.y is also not wrapped, so turning by -30 from 0 reads -30, where Unity
			// reports 330.
			double radians = angle * Math.PI / 180, cos = Math.Cos (radians), sin = Math.Sin (radians);
			float x = position.x - point.x, z = position.z - point.z;
			position = new Vector3 (point.x + (float)(x * cos + z * sin), position.y, point.z + (float)(-x * sin + z * cos));
			eulerAngles = new Vector3 (eulerAngles.x, eulerAngles.y + angle, eulerAngles.z);
		}
	}

	public class Camera : Component
	{
		public float fieldOfView { get; set; } = 60;
	}

	public class Material
	{
	}

	// Stores the parameters it is given; a rebuild keeps it processing for half a second of game time.
	public class ProceduralMaterial : Material
	{
		readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object> ();
		float processingUntil = float.MinValue;

		public bool isProcessing => Time.time < processingUntil;

		public void SetProceduralBoolean (string name, bool value) => parameters[name] = value;
		public void SetProceduralFloat (string name, float value) => parameters[name] = value;
		public void SetProceduralColor (string name, Color value) => parameters[name] = value;
		public bool GetProceduralBoolean (string name) => (bool)parameters[name];
		public float GetProceduralFloat (string name) => (float)parameters[name];
		public Color GetProceduralColor (string name) => (Color)parameters[name];

		public void RebuildTextures () => processingUntil = Time.time + 0.5f;

		public override string ToString () => string.Join (" ", parameters.Select (p => string.Format (CultureInfo.InvariantCulture, "{0}={1}", p.Key, p.Value)));
	}

	public class Renderer : Component
	{
		public Material sharedMaterial { get; set; }
		public Material material { set => sharedMaterial = value; }
	}

	public class MonoBehaviour : Component
	{
		internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour> ();
		readonly Dictionary<string, (float due, float rate)> invokes = new Dictionary<string, (float, float)> ();
		bool started;

		/// <summary>
		/// Writes straight to Console, unlike Unity, whose print sends the message to the log
		/// through Debug.Log.
		/// </summary>
		public static void print (object message) => Console.WriteLine (message);

		/// <summary>
		/// A second call for the same name replaces the first here, while Unity keeps both
		/// repeating.
		/// </summary>
		public void InvokeRepeating (string methodName, float time, float repeatRate) => invokes[methodName] = (Time.time + time, repeatRate);
		public bool IsInvoking (string methodName) => invokes.ContainsKey (methodName);
		public void CancelInvoke (string methodName) => invokes.Remove (methodName);

		// Runs one frame of the given length: Start on scripts new to the scene, then every Update,
		// then each repeating invoke that has come due, called by name as Unity calls them.
		public static void RunFrame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour behaviour in live.Where (b => !b.started).ToList ()) {
				behaviour.started = true;
				behaviour.Call ("Start");
			}
			foreach (MonoBehaviour behaviour in live.ToList ()) behaviour.Call ("Update");
			foreach (MonoBehaviour behaviour in live.ToList ()) {
				foreach (var invoke in behaviour.invokes.Where (i => i.Value.due <= Time.time).ToList ()) {
					behaviour.invokes[invoke.Key] = (invoke.Value.due + invoke.Value.rate, invoke.Value.rate);
					behaviour.Call (invoke.Key);
				}
			}
		}

		void Call (string methodName) => ((Action)Delegate.CreateDelegate (typeof(Action), this, methodName, false, false))?.Invoke ();
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text { get; set; }
	}
}
