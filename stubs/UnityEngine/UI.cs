// Stand-in for the Unity engine: no engine can be had here. Its UI components, with only the
// members that the scripts call.
namespace UnityEngine.UI {

	public class Text : Component {

		public string text;
	}

	public class Button : Component {
	}

	public class Image : Component {
	}
}
