// Stand-in for the engine's UI (UnityEngine.UI) and its scene namespace (UnityEngine.SceneManagement).
using System;

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		float current;
		public float maxValue = 1;
		public float value { get { return current; } set { current = Math.Clamp(value, 0, maxValue); } }
	}

	public class Image : Behaviour
	{
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
	}

	public class Text : Behaviour { public string text; }
}

namespace UnityEngine.SceneManagement
{
	// Only a `using` names this namespace; scenes are loaded through Engine.LoadLevel.
	static class SceneManager { }
}
