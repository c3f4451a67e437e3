// Stand-in for Unity's engine: Vector3, Vector2, Quaternion, Color and Mathf, written from what the
// game's scripts call.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0) {
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		/// <summary>
		/// Equal when closer than 1e-5, as in Unity.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
		}

		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Vector3 v && v.x == x && v.y == y && v.z == z;
		}

		public override int GetHashCode() {
			return HashCode.Combine(x, y, z);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		/// <summary>
		/// Lands on the target exactly when it is within maxDistanceDelta.
		/// </summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			float distance = Distance(current, target);
			if (distance == 0 || distance <= maxDistanceDelta) {
				return target;
			}
			return current + (target - current) * (maxDistanceDelta / distance);
		}
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion {
		/// <summary>
		/// Unlike Unity, whose identity is the rotation (0, 0, 0, 1), this stub's identity is a
		/// default value with no components at all.
		/// </summary>
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1) {
		}

		public static Color white {
			get { return new Color(1, 1, 1); }
		}

		public static Color grey {
			get { return new Color(0.5f, 0.5f, 0.5f); }
		}

		public static Color green {
			get { return new Color(0, 1, 0); }
		}

		public static Color operator /(Color c, float d) {
			return new Color(c.r / d, c.g / d, c.b / d, c.a / d);
		}
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;

		/// <summary>
		/// Halves round to the even number.
		/// </summary>
		public static int RoundToInt(float f) {
			return (int)Math.Round(f);
		}
	}
}
