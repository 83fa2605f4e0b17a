// Stands in for the Unity engine: Component, a part of a GameObject.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Forwards lookups and messages to its owning GameObject; destroying one removes it from the
	/// owner's list, but a Transform is never removed.
	/// </summary>
	public class Component : Object
	{
		[NonSerialized]
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner != null ? owner.transform : null; } }

		internal override string GetName()
		{
			return owner != null ? owner.name : base.GetName();
		}

		internal override void SetName(string value)
		{
			if (owner != null)
			{
				owner.name = value;
			}
			else
			{
				base.SetName(value);
			}
		}

		public bool CompareTag(string tag)
		{
			return owner.tag == tag;
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return owner.GetComponentInParent<T>();
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			owner.SendMessage(methodName, options);
		}

		internal virtual void Refresh()
		{
		}

		internal override void DestroyNow()
		{
			if (destroyed || this is Transform)
			{
				return;
			}
			destroyed = true;
			Refresh();
			if (owner != null)
			{
				owner.components.Remove(this);
			}
		}
	}
}
