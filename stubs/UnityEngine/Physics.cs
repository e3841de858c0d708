// A plain stand-in for the Unity engine, which can't be had here: colliders as spheres and upright
// capsules, raycasts, rigidbodies moved by their velocity with no gravity, collision messages, and
// the camera's perspective projection on an 800x600 screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum ForceMode { Impulse, VelocityChange }

public struct Ray {
	public Vector3 origin, direction;

	public Ray (Vector3 origin, Vector3 direction) {
		this.origin = origin;
		this.direction = direction.normalized;
	}
}

public struct RaycastHit {
	public Collider collider;
}

public class Collision {
	public Collider collider;
}

public struct LayerMask {
	int mask;

	public static implicit operator int (LayerMask mask) { return mask.mask; }
	public static implicit operator LayerMask (int mask) { return new LayerMask { mask = mask }; }

	/// <summary>Unity's built-in layers; -1 for a name that no layer has.</summary>
	public static int NameToLayer (string layerName) {
		return Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }, layerName);
	}
}

/// <summary>A sphere of radius 0.5 at its object's position.</summary>
public class Collider : Behaviour {
	internal const float radius = 0.5f;
	internal virtual Vector3 middle { get { return transform.position; } }
	internal virtual float halfSegment { get { return 0; } }

	/// <summary>How far the point is from the collider's core segment.</summary>
	internal float Distance (Vector3 point) {
		Vector3 m = middle;
		return Vector3.Distance(point, new Vector3(m.x, Math.Clamp(point.y, m.y - halfSegment, m.y + halfSegment), m.z));
	}

	internal bool Overlaps (Collider other) {
		Vector3 a = middle, b = other.middle;
		float gap = Math.Max(0, Math.Abs(a.y - b.y) - halfSegment - other.halfSegment);
		return new Vector3(a.x - b.x, gap, a.z - b.z).magnitude < 2 * radius;
	}
}

/// <summary>An upright capsule of radius 0.5.</summary>
public class CapsuleCollider : Collider {
	public float height = 2;
	public Vector3 center;
	internal override Vector3 middle { get { return transform.position + center; } }
	internal override float halfSegment { get { return Math.Max(0, height / 2 - radius); } }
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public float mass = 1;

	public void AddForce (Vector3 force, ForceMode mode) {
		velocity += mode == ForceMode.Impulse ? force / mass : force;
	}
}

public static class Physics {
	internal const float step = 0.02f;
	static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

	static List<Collider> Colliders () {
		return Host.Components<Collider>().Where(c => c.enabled).ToList();
	}

	/// <summary>The nearest collider that the ray meets within the distance and the mask; a
	/// collider that holds the origin is skipped. Every object is on the Default layer.</summary>
	public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = -1) {
		hitInfo = new RaycastHit();
		float nearest = float.MaxValue;
		foreach (Collider collider in Colliders()) {
			if ((layerMask & 1) == 0 || collider.Distance(ray.origin) < Collider.radius) {
				continue;
			}
			// The distance from the collider along the ray is convex: find its least, then the
			// first point within the radius before it.
			float low = 0, high = maxDistance;
			for (int i = 0; i < 80; i++) {
				float a = low + (high - low) / 3, b = high - (high - low) / 3;
				if (collider.Distance(ray.origin + ray.direction * a) < collider.Distance(ray.origin + ray.direction * b)) {
					high = b;
				} else {
					low = a;
				}
			}
			if (collider.Distance(ray.origin + ray.direction * low) > Collider.radius) {
				continue;
			}
			float outside = 0;
			for (int i = 0; i < 40; i++) {
				float mid = (outside + low) / 2;
				if (collider.Distance(ray.origin + ray.direction * mid) > Collider.radius) {
					outside = mid;
				} else {
					low = mid;
				}
			}
			if (low < nearest) {
				nearest = low;
				hitInfo.collider = collider;
			}
		}
		return hitInfo.collider != null;
	}

	/// <summary>Moves each rigidbody by its velocity, then sends OnCollisionEnter to both sides of
	/// each new overlap of which one side has a rigidbody; colliders under one root don't collide.</summary>
	internal static void Step () {
		foreach (Rigidbody body in Host.Components<Rigidbody>().ToList()) {
			body.transform.position += body.velocity * step;
		}
		List<Collider> colliders = Colliders();
		var touching = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < colliders.Count; i++) {
			for (int j = i + 1; j < colliders.Count; j++) {
				Collider a = colliders[i], b = colliders[j];
				if (a.transform.root == b.transform.root || (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) || !a.Overlaps(b)) {
					continue;
				}
				touching.Add((a, b));
				if (!contacts.Contains((a, b))) {
					Collide(a, b);
					Collide(b, a);
				}
			}
		}
		contacts = touching;
	}

	static void Collide (Collider self, Collider other) {
		foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList()) {
			Host.Send(behaviour, "OnCollisionEnter", new Collision { collider = other });
		}
	}
}

/// <summary>Perspective with a vertical field of view, looking along the camera's forward.</summary>
public class Camera : Behaviour {
	const float width = 800, height = 600;
	public float fieldOfView = 60;
	public float farClipPlane = 1000;

	/// <summary>The enabled camera tagged "MainCamera".</summary>
	public static Camera main { get { return Host.Components<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); } }

	// The view-space point at depth 1 that the screen point shows.
	Vector3 ViewDirection (Vector3 screen) {
		float tan = MathF.Tan(fieldOfView * MathF.PI / 360);
		return new Vector3((2 * screen.x / width - 1) * tan * width / height, (2 * screen.y / height - 1) * tan, 1);
	}

	public Ray ScreenPointToRay (Vector3 position) {
		return new Ray(transform.position, transform.rotation * ViewDirection(position));
	}

	public Ray ViewportPointToRay (Vector3 position) {
		return ScreenPointToRay(new Vector3(position.x * width, position.y * height, 0));
	}

	/// <summary>Pixels, with z the depth in front of the camera.</summary>
	public Vector3 WorldToScreenPoint (Vector3 position) {
		Vector3 view = Quaternion.Inverse(transform.rotation) * (position - transform.position);
		Vector3 unit = ViewDirection(new Vector3(width, height, 0));
		return new Vector3((view.x / view.z / unit.x + 1) * width / 2, (view.y / view.z / unit.y + 1) * height / 2, view.z);
	}

	public Vector3 ScreenToWorldPoint (Vector3 position) {
		return transform.position + transform.rotation * (ViewDirection(position) * position.z);
	}
}
