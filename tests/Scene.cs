// Builds the named objects a job needs, the way a scene would hold them, on a cleared stand-in scene.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene
{
	protected Scene() { Host.Clear(); }

	/// <summary>A named object with a box collider, as scene objects that touch others have.</summary>
	protected static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.AddComponent<BoxCollider>();
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	protected static T Add<T>(string name, string tag = "Untagged", GameObject parent = null) where T : Component, new()
	{
		return Obj(name, tag, parent).AddComponent<T>();
	}

	/// <summary>Delivers a contact as the physics engine would: the message goes to target, about other.</summary>
	protected static void Touch(Component target, string message, Object other)
	{
		Collider c = (other as GameObject ?? ((Component)other).gameObject).GetComponent<Collider>();
		target.gameObject.SendMessage(message, message.Contains("Collision") ? (object)new Collision(c) : c);
	}

	/// <summary>Holds a key for some frames of dt seconds, then runs the frame that sees it come up.</summary>
	protected static void Press(string key, int frames = 1, float dt = 0.02f)
	{
		Host.Hold(key);
		Host.Frames(frames, dt);
		Host.Release(key);
		Host.Frame(dt);
	}
}
