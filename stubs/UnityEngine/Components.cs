// Stand-in for Unity's engine: the built-in components and assets that the game's scripts use,
// written from their callers. Nothing is drawn; the speaker prints what it plays.
using System;
using System.Linq;

namespace UnityEngine {
	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipY;
		public string sortingLayerName = "Default";
	}

	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) {
			positions[index] = position;
		}
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		public bool Contains(Vector3 point) {
			return Math.Abs(point.x - transform.position.x) < size.x / 2 && Math.Abs(point.y - transform.position.y) < size.y / 2;
		}

		public bool Overlaps(BoxCollider2D other) {
			return Math.Abs(other.transform.position.x - transform.position.x) < (size.x + other.size.x) / 2
				&& Math.Abs(other.transform.position.y - transform.position.y) < (size.y + other.size.y) / 2;
		}
	}

	/// <summary>
	/// The speaker: each clip played is printed with its volume.
	/// </summary>
	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			Console.WriteLine(FormattableString.Invariant($"sound {clip.name} {volumeScale:0.##}"));
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		/// <summary>
		/// Plain mapping: a screen point is a world point in front of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return new Vector3(position.x, position.y, transform.position.z + position.z);
		}
	}

	public class Canvas : Behaviour {
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		event UnityAction listeners;

		public void AddListener(UnityAction call) {
			listeners += call;
		}

		public void Invoke() {
			listeners?.Invoke();
		}
	}
}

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
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
		public GameObject pointerDrag;
	}

	public interface IBeginDragHandler {
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler {
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler {
		void OnEndDrag(PointerEventData eventData);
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
