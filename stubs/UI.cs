// Stand-in for the game engine, which can't be had here: the UI components and the pointer events
// that src/ uses. What they show is read by the host (example/), which prints the screen.
namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Button : MonoBehaviour {
	}

	public class VerticalLayoutGroup : MonoBehaviour {
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public GameObject pointerDrag;
	}

	public interface IDropHandler {
		void OnDrop(PointerEventData eventData);
	}

	public interface IPointerEnterHandler {
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler {
		void OnPointerExit(PointerEventData eventData);
	}
}
