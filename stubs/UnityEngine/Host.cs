// A stand-in for the Unity engine: the host's part, which runs frames as the engine would and lets a
// program hold keys, click GUI buttons, register Resources entries, set the level and clear the scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
			public Invocation(MonoBehaviour owner, string method, float due, float rate) { this.owner = owner; this.method = method; this.due = due; this.rate = rate; }
		}

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static List<string> levels = new List<string>();
		internal static string click;
		internal static (string name, int index)? pendingLevel;
		static HashSet<string> wasHeld = new HashSet<string>();
		static float fixedTime;

		/// <summary>What OnGUI drew in the last frame.</summary>
		public static List<GUIDrawing> drawn = new List<GUIDrawing>();

		/// <summary>Holds a key by Unity's name for it ("w", "space", "up", "escape"), or a mouse button as "mouse 0".</summary>
		public static void Hold(string key) { Input.held.Add(key); }
		public static void Release(string key) { Input.held.Remove(key); }
		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }
		/// <summary>Makes GUI.Button with this label return true in the next frame's OnGUI.</summary>
		public static void Click(string label) { click = label; }
		/// <summary>Registers an asset for Resources.Load; a registered game object leaves the scene.</summary>
		public static void Register(string path, Object asset)
		{
			resources[path] = asset;
			GameObject go = asset as GameObject;
			if (go != null) RemoveFromScene(go.transform);
		}
		static void RemoveFromScene(Transform t)
		{
			scene.Remove(t.gameObject);
			foreach (Transform c in t.children) RemoveFromScene(c);
		}

		/// <summary>Sets the current level, as if it had been loaded, with its build index.</summary>
		public static void SetLevel(string name) { Load(name, -1); }

		// Levels get build indices as their names are first loaded; an index with no name gives an empty name.
		internal static void Load(string name, int index)
		{
			if (name != null && !levels.Contains(name)) levels.Add(name);
			Application.loadedLevel = name == null ? index : levels.IndexOf(name);
			Application.loadedLevelName = name ?? (index < levels.Count ? levels[index] : "");
			Time.timeSinceLevelLoad = 0;
		}

		/// <summary>Clears the scene, time, input, gravity and everything registered.</summary>
		public static void Clear()
		{
			scene.Clear(); destroys.Clear(); invokes.Clear(); coroutines.Clear(); asyncLoads.Clear(); resources.Clear(); levels.Clear(); drawn.Clear();
			Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); Input.axes.Clear(); wasHeld.Clear();
			pendingLevel = null;
			click = null;
			Time.time = Time.deltaTime = fixedTime = 0;
			Time.timeScale = 1;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Random.rng = new System.Random(0);
			SetLevel("Scene");
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return scene.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy);
		}
		static void Send(string method) { foreach (MonoBehaviour b in Live().Where(b => b.started)) b.Call(method); }

		public static void Frames(int count, float dt = 0.02f) { for (int i = 0; i < count; i++) Frame(dt); }

		/// <summary>Runs one frame of dt seconds, scaled by Time.timeScale, as the engine would.</summary>
		public static void Frame(float dt = 0.02f)
		{
			Input.down = new HashSet<string>(Input.held.Except(wasHeld));
			Input.up = new HashSet<string>(wasHeld.Except(Input.held));
			wasHeld = new HashSet<string>(Input.held);
			Time.deltaTime = dt *= Time.timeScale;
			Time.time += dt;
			Time.timeSinceLevelLoad += dt;

			foreach (Component c in scene.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).Where(c => !c.awoken))
			{
				c.awoken = true;
				if (c is MonoBehaviour) ((MonoBehaviour)c).Call("Awake");
			}
			foreach (MonoBehaviour b in Live().Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}

			Time.deltaTime = Time.fixedDeltaTime;
			for (fixedTime += dt; fixedTime >= Time.fixedDeltaTime * 0.999f; fixedTime -= Time.fixedDeltaTime)
			{
				Send("FixedUpdate");
				foreach (GameObject g in scene.ToArray().Where(g => g.activeInHierarchy))
					foreach (Rigidbody rb in g.GetComponents<Rigidbody>()) rb.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = dt;

			Send("Update");
			foreach (Invocation i in invokes.Where(i => i.due <= Time.time + 1e-5f).ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (i.rate < 0) invokes.Remove(i); else i.due += i.rate;
				if (i.owner) i.owner.Call(i.method);
			}
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> co in coroutines.ToArray())
			{
				AsyncOperation wait = co.Value.Current as AsyncOperation;
				if (!co.Key || (wait != null && !wait.isDone)) continue;
				if (!co.Value.MoveNext()) coroutines.Remove(co);
			}
			Send("LateUpdate");
			drawn.Clear();
			Send("OnGUI");
			click = null;

			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time + 1e-5f).ToArray())
			{
				destroys.Remove(d);
				d.Key.DestroyNow();
			}
			foreach (AsyncOperation op in asyncLoads.ToArray())
			{
				op.progress = 0.9f;
				if (!op.allowSceneActivation) continue;
				op.progress = 1;
				op.isDone = true;
				asyncLoads.Remove(op);
				pendingLevel = (op.level, -1);
			}
			if (pendingLevel != null) Load(pendingLevel.Value.name, pendingLevel.Value.index);
			pendingLevel = null;
		}
	}
}
