// Stand-in for the Unity engine's UI components (not the engine): they hold what the scripts set.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}
