// Stand-in for Unity's engine: GameObject, Component, Transform and Behaviour, written from what
// the game's scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool prefab;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		void Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
		}

		/// <summary>
		/// A script added to a scene object gets OnEnable at once, except while a scene is built.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			Attach(component);
			if (!prefab && !Engine.loading) {
				Engine.Send(component, "OnEnable");
			}
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(g => !g.destroyed && g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(g => !g.destroyed && g.tag == tag).ToArray();
		}

		internal GameObject Clone() {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.components.Clear();
			foreach (Component component in components) {
				copy.Attach(component.Copy());
			}
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.children = new List<Transform>();
			copy.transform.parent = null;
			foreach (Transform child in transform.children) {
				child.gameObject.Clone().transform.SetParent(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy() {
			Component copy = (Component)MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// The world position is kept. A child of a prefab is part of that prefab.
		/// </summary>
		public void SetParent(Transform newParent) {
			parent?.children.Remove(this);
			parent = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
				if (newParent.gameObject.prefab) {
					Engine.Prefab(gameObject);
				}
			}
		}

		public Transform Find(string name) {
			return children.FirstOrDefault(c => !c.destroyed && c.name == name);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}
}
