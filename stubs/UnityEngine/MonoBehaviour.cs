// Stands in for the Unity engine: MonoBehaviour, the base of the game's scripts (messages, coroutines, Invoke).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized]
		internal bool awoken;
		[NonSerialized]
		internal bool started;
		[NonSerialized]
		internal bool enabledNow;
		[NonSerialized]
		private bool destroyNotified;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		internal override void Refresh()
		{
			if (destroyNotified)
			{
				return;
			}
			bool gone = destroyed || owner == null || owner.destroyed;
			bool active = !gone && owner.activeInHierarchy;
			if (active && !awoken && !EngineHost.loading)
			{
				awoken = true;
				EngineHost.Send(this, "Awake", null);
				active = !destroyed && owner.activeInHierarchy;
			}
			bool shouldEnable = active && enabled && awoken;
			if (shouldEnable != enabledNow)
			{
				enabledNow = shouldEnable;
				EngineHost.Send(this, shouldEnable ? "OnEnable" : "OnDisable", null);
			}
			if (!active)
			{
				EngineHost.StopCoroutines(this, null);
			}
			if (gone)
			{
				destroyNotified = true;
				EngineHost.CancelInvokes(this, null);
				if (awoken)
				{
					EngineHost.Send(this, "OnDestroy", null);
				}
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine, null);
			EngineHost.coroutines.Add(c);
			c.Run();
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName);
			IEnumerator routine = m == null ? null : m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value }) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			Coroutine c = StartCoroutine(routine);
			if (c != null)
			{
				c.methodName = methodName;
			}
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			EngineHost.StopCoroutines(this, c => c.methodName == methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			EngineHost.StopCoroutines(this, c => c.routine == routine);
		}

		/// <summary>
		/// A method name that finds no method is dropped without a message here, while Unity logs
		/// an error when the call comes due.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, methodName = methodName, at = Time.time + time, repeatRate = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, methodName = methodName, at = Time.time + time, repeatRate = repeatRate });
		}

		public void CancelInvoke()
		{
			EngineHost.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			EngineHost.CancelInvokes(this, methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return EngineHost.invokes.Exists(i => i.owner == this && i.methodName == methodName);
		}

	}
}
