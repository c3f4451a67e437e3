// Stand-in for Unity's engine: Object, the base of every object and asset, written from what the
// game's scripts call. A destroyed object compares equal to null and is false as a bool.
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) {
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			return name;
		}

		/// <summary>
		/// Clones the original's object with its components and children into the scene, named
		/// "name(Clone)"; its scripts get OnEnable at once, before the caller sets their fields.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = source.Clone();
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			Engine.EnableTree(copy);
			if (original is GameObject) {
				return copy;
			}
			return copy.components[source.components.IndexOf((Component)original)];
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Instantiate((Object)original, position, rotation);
		}

		/// <summary>
		/// The object goes at the end of the frame, with its children, coroutines and invokes.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is GameObject gameObject && !gameObject.destroyed) {
				Engine.doomed.Add(gameObject);
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.objects.Where(g => !g.destroyed).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}
}
