// A stand-in for the Unity engine: the UI components that src/ reads and writes, and the namespaces
// that src/ names in a using line without calling anything from them.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic { }

	public class Slider : Behaviour
	{
		public float minValue = 0, maxValue = 1;
		float current;
		public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
