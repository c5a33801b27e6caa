// A stand-in for the Unity engine: the UI, event-system and audio parts that src/ calls.
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Slider : MonoBehaviour {
		public float value;
	}

	public class Button : MonoBehaviour {
		public bool interactable = true;
	}

	public class InputField : MonoBehaviour {
		public string text = "";
	}

	public class ScrollRect : MonoBehaviour {
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
	}

	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.Audio {
	public class AudioMixer : Object {
		private readonly Dictionary<string, float> values = new Dictionary<string, float>();
		/// <summary>
		/// Any name is stored and true is returned in this stub, while Unity returns false for a
		/// name that is not an exposed parameter of the mixer.
		/// </summary>
		public bool SetFloat(string name, float value) { values[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
	}
}
