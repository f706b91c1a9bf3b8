// Stand-in for Unity's UI and event system (not Unity's code): the widgets keep their state and
// draw nothing.
namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		float current;
		/// <summary>What the slider's On Value Changed list in the inspector calls.</summary>
		public System.Action<float> onValueChanged;
		public float value { get { return current; } set { current = value; if (onValueChanged != null) onValueChanged(value); } }
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : Behaviour {
		public static EventSystem current;
	}
}
