// Stand-in of the Unity engine (not Unity's code): objects, game objects, components and transforms,
// with Unity's null for destroyed objects, Instantiate and Destroy at the frame's end.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool alive { get { return true; } }

		// A destroyed object equals null and is false, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || !a.alive, bn = (object)b == null || !b.alive;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Copies the game object with its children; the copy's root has no parent.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here; Unity's Instantiate also takes a component and
			// copies its game object.
			GameObject copy = Copy((GameObject)original);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		static GameObject Copy(GameObject o)
		{
			GameObject c = new GameObject(o.name) { tag = o.tag, layer = o.layer };
			c.SetActive(o.activeSelf);
			c.transform.localPosition = o.transform.localPosition;
			c.transform.localRotation = o.transform.localRotation;
			c.transform.localScale = o.transform.localScale;
			foreach (Component k in o.components) {
				if (k is Transform) continue;
				// A shallow clone: fields that point into the original's hierarchy keep pointing
				// there, while Unity redirects them to the matching parts of the copy.
				Component kc = k.Clone();
				kc.gameObject = c;
				if (kc is Behaviour) ((Behaviour)kc).started = false;
				c.components.Add(kc);
				Scene.Add(kc);
			}
			foreach (Transform child in o.transform) {
				Copy(child.gameObject).transform.Attach(c.transform);
			}
			return c;
		}

		// Takes a game object and its children out at the end of the frame, or t seconds later.
		public static void Destroy(Object obj, float t = 0)
		{
			// A component passed here is ignored, whereas Unity removes that component.
			if (obj is GameObject) Scene.DestroyLater((GameObject)obj, t);
		}

		// The components of type T on objects active in the hierarchy.
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component k in Scene.components) {
				if (k is T && k.gameObject.activeInHierarchy) found.Add((T)k);
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		public Transform transform;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add(transform);
		}

		internal override bool alive { get { return !destroyed; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable on the scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T k = new T();
			k.gameObject = this;
			components.Add(k);
			Scene.Add(k);
			return k;
		}
		public T GetComponent<T>() where T : class
		{
			foreach (Component k in components) {
				if (k is T) return k as T;
			}
			return null;
		}
		// Depth first, this object first; inactive objects are left out.
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}
		void Collect<T>(List<T> found) where T : class
		{
			if (!activeSelf) return;
			foreach (Component k in components) {
				if (k is T) found.Add(k as T);
			}
			foreach (Transform child in transform) {
				child.gameObject.Collect(found);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal override bool alive { get { return (object)gameObject != null && !gameObject.destroyed; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class ScriptableObject : Object
	{
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 localPositionValue;
		Quaternion localRotationValue = Quaternion.identity;
		Transform parentValue;
		List<Transform> children = new List<Transform>();

		public Vector3 localScale = Vector3.one;
		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
		// An assigned rotation is normalised.
		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value.Normalized(); } }

		public Vector3 position
		{
			get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
			set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value.Normalized(); }
		}
		public Vector3 up { get { return rotation * Vector3.up; } }

		// Setting the parent keeps the world position and rotation and puts the child last.
		public Transform parent
		{
			get { return parentValue; }
			set {
				// Unity also changes localScale to keep the world scale, but this stub leaves
				// localScale as it was.
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
			}
		}
		internal void Attach(Transform newParent)
		{
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = newParent;
			if (newParent != null) newParent.children.Add(this);
		}

		Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localPositionValue + localRotationValue * Vector3.Scale(localScale, p);
			return parentValue == null ? q : parentValue.TransformPoint(q);
		}
		Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(localRotationValue) * ((parentValue == null ? p : parentValue.InverseTransformPoint(p)) - localPositionValue);
			return new Vector3(Divide(q.x, localScale.x), Divide(q.y, localScale.y), Divide(q.z, localScale.z));
		}
		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Rotate(Vector3 eulers) { localRotation = localRotationValue * Quaternion.Euler(eulers); }
		// Turns +z toward the point, with world up.
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		// A direct child of that name, active or not.
		public Transform FindChild(string childName)
		{
			// Unity also accepts a path split by slashes here, but this stub matches a single name
			// only.
			foreach (Transform child in children) {
				if (child.name == childName) return child;
			}
			return null;
		}
		// Walks a copy, so the scripts may reparent and destroy children inside the loop.
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		internal void DestroyTree()
		{
			gameObject.destroyed = true;
			foreach (Component k in gameObject.components) Scene.components.Remove(k);
			foreach (Transform child in children) child.DestroyTree();
		}
	}
}
