// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>True once destroyed: such an object then compares equal to null.</summary>
		internal virtual bool gone { get { return false; } }

		/// <summary>Copies original with its children and components; the copy wakes before this returns.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		/// <summary>Carried out at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Active().SelectMany(o => o.components).OfType<T>().ToArray();
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.gone;
			bool bNull = ReferenceEquals(b, null) || b.gone;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// A destroyed object's Equals(null) is false here, since it compares references only; in
		/// Unity, Equals agrees with ==, which treats a destroyed object as null.
		/// </summary>
		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag here, while Unity rejects a tag that the project does
		/// not define.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;

		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool inScene;
		internal bool doomed;
		internal bool destroyed;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = (Transform)Attach(typeof(Transform));
			if (inScene)
			{
				Engine.SetInScene(this, true);
			}
		}

		internal override bool gone { get { return destroyed; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Activating wakes the components that have not woken yet.</summary>
		public void SetActive(bool value)
		{
			active = value;
			Engine.Wake(this);
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>Adds first what [RequireComponent] on the type names, then wakes, on an active object.</summary>
		public T AddComponent<T>() where T : Component
		{
			T component = (T)AddComponent(typeof(T));
			Engine.Wake(this);
			return component;
		}

		private Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!components.Any(c => required.type.IsInstanceOfType(c)))
				{
					AddComponent(required.type);
				}
			}
			return Attach(type);
		}

		internal Component Attach(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name)
		{
			return Engine.Active().FirstOrDefault(o => o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Active().Where(o => o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		internal override bool gone { get { return gameObject.destroyed; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>Awake, Start, Update, FixedUpdate, OnCollisionEnter, OnCollisionStay and OnDestroy are
	/// found by name on the class and its bases, whatever their access, and called by the engine.</summary>
	public class Behaviour : Component
	{
		internal bool awoken;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		private Quaternion local = Quaternion.identity;
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get { return parentTransform; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 p = Quaternion.Inverse(parent.rotation) * (value - parent.position);
				Vector3 s = parent.lossyScale;
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		public Quaternion localRotation
		{
			get { return local; }
			set { local = value.Normalized(); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? local : parent.rotation * local; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value.Normalized(); }
		}

		internal Vector3 lossyScale
		{
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Turns by angle degrees about axis, in local space.</summary>
		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = local * Quaternion.AngleAxis(angle, axis);
		}

		/// <summary>The world position and rotation stay; the child joins or leaves the scene with its parent.</summary>
		public void SetParent(Transform newParent)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			Attach(newParent);
			position = p;
			rotation = r;
		}

		internal void Attach(Transform newParent)
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
				Engine.SetInScene(gameObject, newParent.gameObject.inScene);
			}
		}
	}

	/// <summary>
	/// This derives from Component, while in Unity RectTransform derives from Transform and
	/// replaces the object's transform.
	/// </summary>
	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
