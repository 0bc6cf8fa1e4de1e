// Stands in for the Unity engine's vectors and maths, with only the members that the game's
// scripts call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public static Vector2 down { get { return new Vector2(0, -1); } }
		public static Vector2 left { get { return new Vector2(-1, 0); } }

		public static Vector2 operator *(Vector2 a, float d) {
			return new Vector2(a.x * d, a.y * d);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 normalized {
			get {
				float length = (float)Math.Sqrt(x * x + y * y + z * z);
				// Any nonzero length is scaled to 1 here, whereas Unity gives the zero vector
				// below a very small length.
				return length > 0 ? this * (1 / length) : this;
			}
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
		/// Comparison is exact here, unlike Unity, whose == treats vectors within a tiny distance
		/// as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) {
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a == b);
		}
	}

	/// <summary>
	/// Rotations are kept and handed on, never applied.
	/// </summary>
	public struct Quaternion {}

	public struct Color {
		public float r, g, b, a;
		public static Color red = new Color { r = 1, a = 1 };
	}

	public static class Mathf {
		public static float Round(float f) {
			return (float)Math.Round(f);
		}

		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		/// <summary>
		/// Between 0 and 1.
		/// </summary>
		public static float value { get { return (float)random.NextDouble(); } }

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do {
					v = new Vector3(value * 2 - 1, value * 2 - 1, value * 2 - 1);
				} while(v.x * v.x + v.y * v.y + v.z * v.z > 1);
				return v;
			}
		}
	}
}
