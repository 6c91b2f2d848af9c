// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// MonoBehaviour): only the members the game calls. The scene graph comes into being as the code asks for it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; } = "";

		internal virtual bool IsAlive { get { return !destroyed; } }

		public static Object Instantiate(Object original)
		{
			return SceneGraph.Clone(original);
		}

		public static void Destroy(Object obj)
		{
			SceneGraph.DestroyAtEndOfFrame(obj);
		}

		// 破棄済みのオブジェクトは null と等しい
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || !a.IsAlive;
			bool bNull = (object)b == null || !b.IsAlive;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && !IsAlive;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		Transform ownTransform;
		public bool activeSelf { get; private set; } = true;
		public int layer;

		public GameObject(string name) : this(name, null)
		{
		}

		internal GameObject(string name, Transform parent)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.gameObject = this;
			components.Add(ownTransform);
			if (parent == null) SceneGraph.roots.Add(this);
			else ownTransform.SetParentKeepLocal(parent);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }

		internal bool activeInHierarchy
		{
			get { return activeSelf && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>Returns the component of type T, adding one where the object has none yet.</summary>
		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T found && !c.destroyed) return found;
			}
			return AddComponent<T>();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// Returns the top-level object of that name, active or not, creating it if there is none; a pop-up
		/// (PopUp_…, the scenes' sub-layouts) is created closed, as the scene files keep it until code opens it.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject root in SceneGraph.roots)
			{
				if (root.name == name && root.IsAlive) return root;
			}
			GameObject created = new GameObject(name);
			created.SetActive(!name.StartsWith("PopUp_"));
			return created;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool started;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		internal override bool IsAlive { get { return !destroyed && owner != null && !owner.destroyed; } }

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		/// <summary>Setting the parent keeps the world position and scale, as the engine does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = WorldPosition();
				Vector3 worldScale = WorldScale();
				SetParentKeepLocal(value);
				Vector3 basePosition = value == null ? new Vector3() : value.WorldPosition();
				Vector3 baseScale = value == null ? Vector3.one : value.WorldScale();
				localPosition = new Vector3(Divide(worldPosition.x - basePosition.x, baseScale.x), Divide(worldPosition.y - basePosition.y, baseScale.y), Divide(worldPosition.z - basePosition.z, baseScale.z));
				localScale = new Vector3(Divide(worldScale.x, baseScale.x), Divide(worldScale.y, baseScale.y), Divide(worldScale.z, baseScale.z));
			}
		}

		static float Divide(float a, float b)
		{
			return b == 0 ? a : a / b;
		}

		Vector3 WorldScale()
		{
			if (parentTransform == null) return localScale;
			Vector3 p = parentTransform.WorldScale();
			return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
		}

		Vector3 WorldPosition()
		{
			if (parentTransform == null) return localPosition;
			Vector3 p = parentTransform.WorldPosition();
			Vector3 s = parentTransform.WorldScale();
			return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
		}

		internal void SetParentKeepLocal(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			else SceneGraph.roots.Remove(gameObject);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			else SceneGraph.roots.Add(gameObject);
		}

		public int childCount { get { return children.Count; } }

		/// <summary>The child at index; missing ones up to it are created (named by their index), as Find does.</summary>
		public Transform GetChild(int index)
		{
			while (children.Count <= index) new GameObject("" + children.Count, this);
			return children[index];
		}

		/// <summary>
		/// Finds the child at a '/' path, active or not; missing objects on the way are created, as
		/// engine scenes are not written and the hierarchy comes into being as the code asks for it.
		/// </summary>
		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = current.FindDirectChild(part);
				current = next != null ? next : new GameObject(part, current).transform;
			}
			return current;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		internal Transform FindDirectChild(string childName)
		{
			foreach (Transform child in children)
			{
				if (child.name == childName && child.IsAlive) return child;
			}
			return null;
		}

		public void Rotate(float x, float y, float z)
		{
			eulerAngles = new Vector3(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}
}
