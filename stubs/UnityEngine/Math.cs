// A plain stand-in for the Unity engine, which can't be had here: vectors, quaternions and random
// numbers in Unity's left-handed convention (x right, y up, z forward, angles in degrees).
using System;

namespace UnityEngine;

/// <summary>
/// Only the fields and a constructor; Unity's Vector2 also has operators, magnitude and static
/// members such as zero.
/// </summary>
public struct Vector2 {
	public float x, y;

	public Vector2 (float x, float y) {
		this.x = x;
		this.y = y;
	}
}

public struct Vector3 {
	public float x, y, z;

	public Vector3 (float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 down { get { return new Vector3(0, -1, 0); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

	public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator * (float d, Vector3 a) { return a * d; }
	public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

	public static float Distance (Vector3 a, Vector3 b) {
		return (a - b).magnitude;
	}

	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
		return a + (b - a) * Math.Clamp(t, 0, 1);
	}

	public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
		Vector3 toTarget = target - current;
		float distance = toTarget.magnitude;
		return distance <= maxDistanceDelta ? target : current + toTarget / distance * maxDistanceDelta;
	}

	public override string ToString () {
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion (float x, float y, float z, float w) {
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}

	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

	public static Quaternion operator * (Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public static Vector3 operator * (Quaternion q, Vector3 v) {
		Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
		return new Vector3(p.x, p.y, p.z);
	}

	public static Quaternion Inverse (Quaternion q) {
		return new Quaternion(-q.x, -q.y, -q.z, q.w);
	}

	public static Quaternion AngleAxis (float angle, Vector3 axis) {
		float half = angle * MathF.PI / 360;
		Vector3 a = axis.normalized * MathF.Sin(half);
		return new Quaternion(a.x, a.y, a.z, MathF.Cos(half));
	}

	/// <summary>Yaw about world up, then pitch, with no roll.</summary>
	public static Quaternion LookRotation (Vector3 forward) {
		Vector3 f = forward.normalized;
		float yaw = MathF.Atan2(f.x, f.z) * 180 / MathF.PI;
		float pitch = -MathF.Asin(Math.Clamp(f.y, -1, 1)) * 180 / MathF.PI;
		return AngleAxis(yaw, Vector3.up) * AngleAxis(pitch, Vector3.right);
	}

	/// <summary>Blends along the shorter way and normalizes.</summary>
	public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
		t = Math.Clamp(t, 0, 1);
		float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
		Quaternion q = new Quaternion(
			a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t,
			a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
		float m = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
	}
}

/// <summary>
/// Only PI and Sin are given; Unity's Mathf has many more members, such as Clamp and Lerp.
/// </summary>
public static class Mathf {
	public const float PI = MathF.PI;

	public static float Sin (float f) {
		return MathF.Sin(f);
	}
}

public static class Random {
	static System.Random random = new System.Random();

	/// <summary>The maximum is excluded.</summary>
	public static int Range (int min, int max) {
		return random.Next(min, max);
	}

	/// <summary>The maximum is included.</summary>
	public static float Range (float min, float max) {
		return min + (max - min) * (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1));
	}

	public static Vector3 insideUnitSphere {
		get {
			Vector3 v;
			do {
				v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
			} while (v.magnitude > 1);
			return v;
		}
	}
}
