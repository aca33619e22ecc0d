// Stand-in for the Unity engine (UnityEngine): objects, components and behaviours, kept as plain
// state that Engine drives. It is not Unity; it does for the game's scripts what Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object equals null, as Unity's overloaded == makes it.
		public static bool operator == (Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed;
			bool yNull = (object)y == null || y.destroyed;
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals (x, y);
		}

		public static bool operator != (Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals (object other)
		{
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate (original, position, rotation);
		}

		public static void Destroy (Object obj)
		{
			Engine.Destroy (obj);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool live;
		internal bool prefab;

		public GameObject () : this ("GameObject")
		{
		}

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.Register (this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Engine.ActivityChanged (this);
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) {
				if (!c.destroyed && c is T found)
					return found;
			}
			return default (T);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			Engine.Attach (this, c);
			return c;
		}

		public static GameObject FindWithTag (string tag)
		{
			return Engine.FindWithTag (tag);
		}

		public static GameObject Find (string name)
		{
			// The name is matched whole, so a path such as a/b finds nothing here, while Unity's
			// Find walks a path split at '/'.
			return Engine.Find (name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.FindAll (tag);
		}

		// Calls the method on every MonoBehaviour of this object, enabled or not.
		public void SendMessage (string methodName, object value)
		{
			// When no behaviour has the method, nothing happens here, while Unity's SendMessage,
			// which requires a receiver by default, logs an error.
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour b && !b.destroyed)
					Engine.CallMessage (b, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component CloneFor (GameObject owner)
		{
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour b)
					Engine.Refresh (b);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool running;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Engine.StartCoroutine (this, routine);
		}

		public Coroutine StartCoroutine (string methodName)
		{
			return Engine.StartCoroutine (this, (IEnumerator)GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (this, null), methodName);
		}

		public void StopCoroutine (string methodName)
		{
			Engine.StopCoroutines (this, methodName);
		}

		public void StopAllCoroutines ()
		{
			Engine.StopCoroutines (this);
		}

		public void Invoke (string methodName, float time)
		{
			Engine.Invoke (this, methodName, time, 0, false);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.Invoke (this, methodName, time, repeatRate, true);
		}

		public void CancelInvoke ()
		{
			Engine.CancelInvoke (this, null);
		}

		public void CancelInvoke (string methodName)
		{
			Engine.CancelInvoke (this, methodName);
		}
	}

	public sealed class Coroutine
	{
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public enum Space
	{
		World,
		Self
	}

	// Positions and rotations are kept in world space; a parent ties a child's activity and
	// lifetime to it, not its position.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent
		{
			get { return parentTransform; }
			set {
				bool was = gameObject.activeInHierarchy;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				if (was != gameObject.activeInHierarchy)
					Engine.ActivityChanged (gameObject);
			}
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public void Translate (float x, float y, float z)
		{
			Translate (new Vector3 (x, y, z), Space.Self);
		}

		public void Translate (float x, float y, float z, Space relativeTo)
		{
			Translate (new Vector3 (x, y, z), relativeTo);
		}

		public void Translate (Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public void LookAt (Transform target)
		{
			Vector3 direction = target.position - position;
			if (direction.magnitude > 0)
				rotation = Quaternion.LookRotation (direction, Vector3.up);
		}

		internal override Component CloneFor (GameObject owner)
		{
			Transform copy = (Transform)base.CloneFor (owner);
			copy.parentTransform = null;
			copy.children = new List<Transform> ();
			return copy;
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta = new Vector2 (100, 100);
		public Vector2 pivot = new Vector2 (0.5f, 0.5f);
	}
}
