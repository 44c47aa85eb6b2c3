// A plain stand-in for the game engine's UI, not the engine: it draws nothing and keeps what the
// scripts set.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Button : Behaviour {
		public Image image;
	}
}
