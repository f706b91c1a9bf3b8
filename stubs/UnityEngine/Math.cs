// Stand-in for the Unity engine (not Unity's code): vectors, rotations as Euler angles, and the
// math helpers the scripts call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
		}
		public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")"; }
	}

	/// <summary>A rotation kept as Euler angles in degrees, applied about z, then x, then y.</summary>
	public struct Quaternion {
		/// <summary>
		/// Unity's Quaternion stores four components; this stub keeps Euler angles, so angles read
		/// back are exactly those set.
		/// </summary>
		public Vector3 eulerAngles;
		public Quaternion(Vector3 euler) { eulerAngles = euler; }
		public static Quaternion identity { get { return new Quaternion(Vector3.zero); } }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion(new Vector3(x, y, z)); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return Turn(Turn(Turn(v, q.eulerAngles.z, 0, 1), q.eulerAngles.x, 1, 2), q.eulerAngles.y, 2, 0); }
		internal Vector3 Undo(Vector3 v) { return Turn(Turn(Turn(v, -eulerAngles.y, 2, 0), -eulerAngles.x, 1, 2), -eulerAngles.z, 0, 1); }
		static Vector3 Turn(Vector3 v, float degrees, int a, int b) {
			float[] c = { v.x, v.y, v.z };
			float s = MathF.Sin(degrees * Mathf.Deg2Rad), k = MathF.Cos(degrees * Mathf.Deg2Rad), p = c[a], q = c[b];
			c[a] = p * k - q * s;
			c[b] = p * s + q * k;
			return new Vector3(c[0], c[1], c[2]);
		}
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public static class Mathf {
		public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		public static float Ceil(float f) { return MathF.Ceiling(f); }
		public static float Floor(float f) { return MathF.Floor(f); }
		public static int CeilToInt(float f) { return (int)MathF.Ceiling(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		/// <summary>Eases current toward target like a critically damped spring that settles in about smoothTime.</summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) {
			float dt = Time.deltaTime;
			if (dt <= 0) return current;
			float omega = 2 / smoothTime, decay = MathF.Exp(-omega * dt), change = current - target;
			float temp = (currentVelocity + omega * change) * dt;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			return target + (change + temp) * decay;
		}
	}
}
