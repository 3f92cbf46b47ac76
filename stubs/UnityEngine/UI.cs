// Stand-in for the Unity engine's UI, written for this project from the scripts' calls (not
// Unity's code): what a Text and an Image hold, which the screen print shows.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}

// Used by the scripts' using directives; nothing in them is called.
namespace UnityEngine.Advertisements
{
}

namespace UnityEngine.EventSystems
{
}
