// Stands in for the Unity engine: GameObject, a named holder of components in the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps its components in a list that starts with its Transform and adds itself to
	/// EngineHost's object list when made; activating, deactivating or destroying refreshes each
	/// component down the Transform tree, and destruction removes children first, then itself.
	/// </summary>
	public sealed class GameObject : Object
	{
		[NonSerialized]
		internal List<Component> components = new List<Component>();
		[NonSerialized]
		internal bool activeSelfValue = true;
		[NonSerialized]
		internal bool keepOnLoad;
		private Transform transformValue;

		public GameObject()
			: this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			transformValue = (Transform)AttachComponent(typeof(Transform));
			EngineHost.gameObjects.Add(this);
		}

		public string tag { get; set; }
		public int layer { get; set; }
		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transformValue.parent;
				// A destroyed object reads as inactive here, where Unity throws a
				// MissingReferenceException on members of a destroyed object.
				return activeSelfValue && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string rootName = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in EngineHost.gameObjects)
				{
					if (go.transform.parent == null && go.name == rootName)
					{
						Transform found = slash < 0 ? go.transform : go.transform.Find(path.Substring(slash + 1));
						if (found != null && found.gameObject.activeInHierarchy)
						{
							return found.gameObject;
						}
					}
				}
				return null;
			}
			return EngineHost.gameObjects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return EngineHost.gameObjects.Find(go => go.tag == tag && go.activeInHierarchy);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue != value)
			{
				activeSelfValue = value;
				RefreshTree();
			}
		}

		internal void RefreshTree()
		{
			foreach (Component c in components.ToArray())
			{
				c.Refresh();
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.RefreshTree();
			}
		}

		internal Component AttachComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.requiredComponent) == null)
				{
					AddComponent(required.requiredComponent);
				}
			}
			Component c = AttachComponent(componentType);
			if (c is MonoBehaviour)
			{
				FillSerialized(c, 0);
			}
			c.Refresh();
			return c;
		}

		/// <summary>
		/// What Unity's serializer does to a new script: a serialized field left null becomes an empty string, array or list,
		/// or a new instance of its serializable class.
		/// </summary>
		private static void FillSerialized(object target, int depth)
		{
			for (Type t = target.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.GetValue(target) != null)
					{
						continue;
					}
					Type type = f.FieldType;
					object value = null;
					if (type == typeof(string))
					{
						value = string.Empty;
					}
					else if (type.IsArray)
					{
						value = Array.CreateInstance(type.GetElementType(), 0);
					}
					else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
					{
						value = Activator.CreateInstance(type);
					}
					else if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type) && !type.IsGenericType && depth < 7
						&& type.GetConstructor(Type.EmptyTypes) != null)
					{
						value = Activator.CreateInstance(type);
						FillSerialized(value, depth + 1);
					}
					if (value != null)
					{
						f.SetValue(target, value);
					}
				}
			}
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component GetComponentInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(found, false, true);
			return found.Find(c => type.IsInstanceOfType(c));
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive, true);
			return found.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null && t.gameObject.activeInHierarchy)
				{
					return c;
				}
			}
			return default(T);
		}

		private void Collect<T>(List<T> found, bool includeInactive, bool skipInactiveSelf)
		{
			if (!includeInactive && skipInactiveSelf && !activeInHierarchy)
			{
				return;
			}
			foreach (Component c in components)
			{
				if (c is T)
				{
					found.Add((T)(object)c);
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Collect(found, includeInactive, true);
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && EngineHost.Send(b, methodName, value))
				{
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal override void DestroyNow()
		{
			if (destroyed)
			{
				return;
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.DestroyNow();
			}
			destroyed = true;
			foreach (Component c in components.ToArray())
			{
				c.Refresh();
				c.destroyed = true;
			}
			if (transform.parent != null)
			{
				transform.parent.children.Remove(transform);
			}
			EngineHost.gameObjects.Remove(this);
		}
	}
}
