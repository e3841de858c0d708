// A plain stand-in for the Unity engine, which can't be had here: objects, components and the
// transform hierarchy, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
public enum Space { World, Self }

public class Object {
	string objectName;
	internal bool destroyed;

	public virtual string name { get { return objectName; } set { objectName = value; } }

	internal virtual bool IsDestroyed { get { return destroyed; } }

	// As in Unity, a destroyed object compares equal to null.
	public static bool operator == (Object a, Object b) {
		bool aNull = (object)a == null || a.IsDestroyed;
		bool bNull = (object)b == null || b.IsDestroyed;
		return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
	}

	public static bool operator != (Object a, Object b) {
		return !(a == b);
	}

	public static GameObject Instantiate (GameObject original) {
		return Host.Clone(original, original.transform.position, original.transform.rotation);
	}

	public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
		return Host.Clone(original, position, rotation);
	}

	/// <summary>Deferred to the end of the frame; the children go along.</summary>
	public static void Destroy (Object obj) {
		// Only a GameObject can be passed here, since a component fails the cast. Unity's Destroy
		// also accepts a component and removes just that component.
		Host.doomed.Add((GameObject)obj);
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform { get; private set; }
	internal List<Component> components = new List<Component>();
	internal bool prefab;

	public GameObject () : this("New Game Object") {
	}

	public GameObject (string name) : this(name, false) {
	}

	/// <summary>Stand-in only: a prefab is a template outside the scene, whose components get no
	/// lifecycle calls.</summary>
	public GameObject (string name, bool prefab) {
		this.name = name;
		this.prefab = prefab;
		transform = new Transform();
		Attach(transform);
		Host.objects.Add(this);
	}

	internal bool live { get { return !destroyed && !transform.root.gameObject.prefab; } }

	internal void Attach (Component component) {
		component.gameObject = this;
		components.Add(component);
	}

	public T AddComponent<T> () where T : Component, new() {
		T component = new T();
		Attach(component);
		if (live && !Host.loading) {
			Host.Send(component, "Awake");
		}
		return component;
	}

	public T GetComponent<T> () where T : Component {
		return components.OfType<T>().FirstOrDefault();
	}

	internal IEnumerable<GameObject> Tree () {
		return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
	}

	public void BroadcastMessage (string methodName, SendMessageOptions options) {
		bool received = false;
		// Every component in the tree is tried, not only MonoBehaviours. A missing receiver is
		// only printed, whereas Unity logs it as an error.
		foreach (Component component in Tree().SelectMany(g => g.components).ToList()) {
			received |= Host.Send(component, methodName);
		}
		if (!received && options == SendMessageOptions.RequireReceiver) {
			Debug.Log("BroadcastMessage " + methodName + " has no receiver!");
		}
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }

	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

	internal override bool IsDestroyed { get { return gameObject.destroyed; } }

	public T GetComponent<T> () where T : Component {
		return gameObject.GetComponent<T>();
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	/// <summary>Runs even while the behaviour is disabled, but not once it is destroyed.</summary>
	public void Invoke (string methodName, float time) {
		Host.invokes.Add(Tuple.Create(this, methodName, Time.now + time));
	}
}

/// <summary>Local position and rotation under a parent; no scale.</summary>
public class Transform : Component {
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	Transform parentTransform;
	internal List<Transform> children = new List<Transform>();

	/// <summary>Setting the parent keeps the world pose.</summary>
	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = value;
			if (value != null) {
				value.children.Add(this);
			}
			position = worldPosition;
			rotation = worldRotation;
		}
	}

	public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

	public Vector3 position {
		get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
		set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
	}

	public Quaternion rotation {
		get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
		set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
	}

	public Vector3 forward { get { return rotation * Vector3.forward; } }
	public Vector3 right { get { return rotation * Vector3.right; } }

	public void Translate (Vector3 translation) {
		Translate(translation, Space.Self);
	}

	public void Translate (Vector3 translation, Space relativeTo) {
		position += relativeTo == Space.World ? translation : rotation * translation;
	}

	public void RotateAround (Vector3 point, Vector3 axis, float angle) {
		Quaternion turn = Quaternion.AngleAxis(angle, axis);
		position = point + turn * (position - point);
		rotation = turn * rotation;
	}

	/// <summary>Turns forward toward the point, with world up.</summary>
	public void LookAt (Vector3 worldPosition) {
		rotation = Quaternion.LookRotation(worldPosition - position);
	}
}
