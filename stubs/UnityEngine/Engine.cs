// A stand-in for the Unity engine: time, input, physics, rendering data, sound, GUI, levels and resources.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode { None, A, B, D, N, O, P, Q, R, S, T, W, X, Y, Z, Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		// Unity's key names: letters in lower case, the arrows as "up", "down", "left" and "right".
		internal static string Name(KeyCode key) { return key.ToString().Replace("Arrow", "").ToLowerInvariant(); }

		/// <summary>
		/// An unknown key name gives false here, unlike Unity, which throws an ArgumentException.
		/// </summary>
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetKeyUp(string name) { return up.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown("mouse " + button); }

		/// <summary>
		/// Horizontal and Vertical come only from held keys, never from SetAxis, and any other
		/// unset name gives 0, where Unity throws for an axis it has not set up.
		/// </summary>
		public static float GetAxisRaw(string axisName)
		{
			if (axisName == "Horizontal") return (GetKey("d") || GetKey("right") ? 1 : 0) - (GetKey("a") || GetKey("left") ? 1 : 0);
			if (axisName == "Vertical") return (GetKey("w") || GetKey("up") ? 1 : 0) - (GetKey("s") || GetKey("down") ? 1 : 0);
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0;
		}
		/// <summary>
		/// Gives the raw value with no smoothing, unlike Unity's GetAxis.
		/// </summary>
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance);
		}

		// Casts against the boxes of active colliders, skipping one that holds the origin; the nearest hit wins.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = Vector3.Normalize(direction);
			float best = maxDistance;
			foreach (GameObject go in Host.scene.Where(g => g.activeInHierarchy))
				foreach (Collider c in go.GetComponents<Collider>())
				{
					Bounds b = c.bounds;
					float near = 0, far = float.MaxValue;
					bool inside = true;
					for (int i = 0; i < 3 && near <= far; i++)
					{
						float o = Axis(origin, i), dir = Axis(d, i), lo = Axis(b.min, i), hi = Axis(b.max, i);
						inside &= o >= lo && o <= hi;
						if (Math.Abs(dir) < 1e-8f) { if (o < lo || o > hi) near = far + 1; continue; }
						float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
					}
					if (inside || near > far || near > best) continue;
					best = near;
					hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
				}
			return hitInfo.collider != null;
		}

		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic, freezeRotation;
		public float maxAngularVelocity = 7;
		Vector3 force, impulse, torque;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			// As in Unity's physics engine, a force that is not finite is refused.
			if (float.IsNaN(f.x + f.y + f.z) || float.IsInfinity(f.x + f.y + f.z)) return;
			if (mode == ForceMode.Force) force += f / mass;
			else if (mode == ForceMode.Acceleration) force += f;
			else if (mode == ForceMode.Impulse) impulse += f / mass;
			else impulse += f;
		}
		public void AddTorque(Vector3 t) { torque += t; }

		// One fixed step: gravity and the gathered forces change the velocity, the velocity moves the object.
		internal void Step(float dt)
		{
			if (!isKinematic)
			{
				// Nothing here resolves collisions or applies drag or angular drag, unlike Unity,
				// so a body moves only by its velocity.
				velocity += (force + (useGravity ? Physics.gravity : Vector3.zero)) * dt + impulse;
				angularVelocity += torque * dt;
				if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
				transform.position += velocity * dt;
				if (!freezeRotation && angularVelocity != Vector3.zero)
					transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * 57.29578f, angularVelocity) * transform.rotation;
			}
			force = impulse = torque = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Bounds bounds { get { return Box(transform); } }

		// A collider's and a renderer's box: the object's position and its world scale.
		internal static Bounds Box(Transform t)
		{
			// The box ignores rotation and the collider's shape and is a unit cube scaled by the
			// world scale, where Unity fits the real shape.
			Vector3 s = t.lossyScale;
			return new Bounds(t.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
		}
	}

	public class BoxCollider : Collider { }

	public class Collision
	{
		public Collision(Collider other) { collider = other; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public enum MaterialGlobalIlluminationFlags { None, RealtimeEmissive, BakedEmissive, EmissiveIsBlack }

	public class Shader : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public static Texture2D whiteTexture = new Texture2D { name = "UnityWhite" };
		public static Texture2D blackTexture = new Texture2D { name = "UnityBlack" };
	}

	public class Material : Object
	{
		Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;
		public Texture mainTexture;
		public MaterialGlobalIlluminationFlags globalIlluminationFlags;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			globalIlluminationFlags = source.globalIlluminationFlags;
			properties = new Dictionary<string, object>(source.properties);
		}

		T Get<T>(string n, T fallback) { object v; return properties.TryGetValue(n, out v) ? (T)v : fallback; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string n) { return Get(n, Color.white); }
		public void SetColor(string n, Color c) { properties[n] = c; }
		public Vector4 GetVector(string n) { return Get(n, new Vector4()); }
		public void SetVector(string n, Vector4 v) { properties[n] = v; }
		public float GetFloat(string n) { return Get(n, 0f); }
		public void SetFloat(string n, float v) { properties[n] = v; }
	}

	public class Renderer : Component
	{
		Material shared = new Material((Shader)null) { name = "Default-Material" };
		bool instanced;

		// The first read gives the renderer its own copy, named "<name> (Instance)", as Unity does.
		public Material material
		{
			get
			{
				if (!instanced && shared != null) { shared = new Material(shared) { name = shared.name + " (Instance)" }; instanced = true; }
				return shared;
			}
			set { shared = value; instanced = false; }
		}
		public Material sharedMaterial { get { return shared; } set { material = value; } }
		public Bounds bounds { get { return Collider.Box(transform); } }

		internal override Component CloneFor(GameObject owner)
		{
			Renderer r = (Renderer)base.CloneFor(owner);
			r.instanced = false;
			return r;
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float spotAngle = 30, intensity = 1, range = 10;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Host.scene.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		// The host's count of Play calls; there is no sound.
		public int playCount;
		public void Play() { playCount++; }
		/// <summary>
		/// Plays nothing and creates no object, unlike Unity, which makes a temporary game object
		/// to play the clip.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class AsyncOperation
	{
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		internal string level;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// Only records the request; at the end of the frame the host changes the level name, index
		/// and time since load but, unlike Unity, destroys no scene objects.
		/// </summary>
		public static void LoadLevel(string name) { Host.pendingLevel = (name, -1); }
		public static void LoadLevel(int index) { Host.pendingLevel = (null, index); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { level = name };
			Host.asyncLoads.Add(op);
			return op;
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { Object o; return Host.resources.TryGetValue(path, out o) ? o : null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState { public Color textColor = Color.black; }

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
	}

	// What OnGUI drew in the last frame, for the host to read.
	public class GUIDrawing
	{
		public string kind, text;
		public Rect rect;
		public Color textColor;
	}

	public static class GUI
	{
		static void Draw(string kind, Rect r, string text, Color c) { Host.drawn.Add(new GUIDrawing { kind = kind, rect = r, text = text, textColor = c }); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, text, style.normal.textColor); }
		public static void DrawTexture(Rect position, Texture image) { Draw("Texture", position, image.name, Color.white); }
		public static bool Button(Rect position, string text)
		{
			Draw("Button", position, text, Color.black);
			// True only when Host.Click named this label before the frame, not from the mouse as
			// in Unity.
			return Host.click == text;
		}
	}
}
