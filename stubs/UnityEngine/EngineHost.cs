// Stands in for the Unity engine's player loop: the frame loop, scene registry and input feed the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the imitated engine frame by frame from host calls. Each Step advances time and
	/// input, sends Start to behaviours not yet started, then FixedUpdate, the tapped object's
	/// OnMouseDown, Update, due Invokes, coroutines, animations, LateUpdate, OnGUI and end-of-frame
	/// coroutines, and last runs due destroys and a pending level load. Messages are found by
	/// reflection and cached per type; exceptions they throw are logged and kept in Exceptions.
	/// </summary>
	public static class EngineHost
	{
		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string methodName;
			internal float at;
			internal float repeatRate;
		}

		internal static List<GameObject> gameObjects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static bool loading;
		private static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static string pendingLevel;

		public static float FrameSeconds = 1f / 30f;
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;

		public static void RegisterScene(string name, Action layout)
		{
			scenes[name] = layout;
		}

		public static void SetFolders(string persistent, string data, string streamingAssets)
		{
			Application.persistentDataPath = persistent;
			Application.dataPath = data;
			Application.streamingAssetsPath = streamingAssets;
		}

		/// <summary>
		/// Takes a tree that a layout built inactive out of the scene: a prefab, which Instantiate copies as an active object.
		/// </summary>
		public static GameObject Prefab(GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
			{
				gameObjects.Remove(t.gameObject);
			}
			root.activeSelfValue = true;
			return root;
		}

		/// <summary>
		/// A prefab of the game's Resources folder that Resources.Load returns under its path.
		/// </summary>
		public static void AddResource(string path, GameObject prefab)
		{
			Resources.Add(path, Prefab(prefab));
		}

		public static void Tap(GameObject target)
		{
			Input.pendingTap = target;
		}

		/// <summary>
		/// A press on the immediate-mode GUI at (x, y) in GUI coordinates (top left origin), for the next frame's OnGUI.
		/// </summary>
		public static void PressGUI(float x, float y)
		{
			GUI.press = new Vector2(x, y);
		}

		/// <summary>
		/// A tap at a screen point (pixels from the bottom left) that touches no object.
		/// </summary>
		public static void TapAt(float x, float y)
		{
			Input.pendingPoint = new Vector3(x, y, 0f);
		}

		/// <summary>
		/// Fingers held on the screen (pixels from the bottom left) from the next frame on, each touch Began, Moved or
		/// Stationary against the last frame's; none lifts them (a frame of Ended).
		/// </summary>
		public static void HoldTouches(params Vector2[] fingers)
		{
			Input.fingers = fingers;
		}

		public static void PressKey(KeyCode key)
		{
			Input.pendingKeys.Add(key);
		}

		/// <summary>
		/// Types the text on the on-screen keyboard that is open and closes it (done); false when none is open.
		/// </summary>
		public static bool Type(string text)
		{
			TouchScreenKeyboard keyboard = TouchScreenKeyboard.shown;
			if (keyboard == null || !keyboard.active)
			{
				return false;
			}
			keyboard.text = text;
			keyboard.active = false;
			return true;
		}

		public static void Pause(bool paused)
		{
			BroadcastAll("OnApplicationPause", paused);
		}

		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				Step();
			}
		}

		public static void Step()
		{
			Time.Advance(FrameSeconds);
			Input.BeginFrame();
			foreach (MonoBehaviour b in Live())
			{
				if (!b.started && b.enabledNow)
				{
					b.started = true;
					Send(b, "Start", null);
				}
			}
			while (Time.NextFixedStep())
			{
				Broadcast("FixedUpdate");
			}
			if (Input.tapTarget)
			{
				// The tapped object gets OnMouseDown straight through SendMessage; unlike Unity,
				// no ray is cast and the object needs no collider.
				Input.tapTarget.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
			Broadcast("Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (Time.time >= i.at && invokes.Contains(i))
				{
					if (i.repeatRate >= 0f)
					{
						i.at += Math.Max(i.repeatRate, 0.0001f);
					}
					else
					{
						invokes.Remove(i);
					}
					if (i.owner.gameObject.activeInHierarchy)
					{
						Send(i.owner, i.methodName, null);
					}
				}
			}
			TickCoroutines(false);
			TickAnimations();
			Broadcast("LateUpdate");
			GUI.buttons.Clear();
			Broadcast("OnGUI");
			GUI.press = null;
			TickCoroutines(true);
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (Time.time >= d.Value)
				{
					destroys.Remove(d);
					d.Key.DestroyNow();
				}
			}
			if (pendingLevel != null)
			{
				LoadPendingLevel();
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in gameObjects.ToArray())
			{
				if (go.transform.parent == null)
				{
					go.DestroyNow();
				}
			}
			gameObjects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			scenes.Clear();
			pendingLevel = null;
			loading = false;
			Exceptions.Clear();
			OpenedUrls.Clear();
			TouchScreenKeyboard.shown = null;
			QuitRequested = false;
			FrameSeconds = 1f / 30f;
			Time.Reset();
			Input.Reset();
			GUI.buttons.Clear();
			GUI.press = null;
			PlayerPrefs.Reset();
			Resources.Reset();
			Application.loadedLevelName = string.Empty;
		}

		internal static void LoadLevel(string name)
		{
			pendingLevel = name;
		}

		private static void LoadPendingLevel()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in gameObjects.ToArray())
			{
				if (go.transform.parent == null && !go.keepOnLoad)
				{
					go.DestroyNow();
				}
			}
			Action layout;
			if (!scenes.TryGetValue(name, out layout))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Debug.Log("Loading level " + name);
			Application.loadedLevelName = name;
			loading = true;
			try
			{
				layout();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject go in gameObjects.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					c.Refresh();
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float at)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, at));
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines)
			{
				if (c.owner == (object)owner && (match == null || match(c)))
				{
					c.done = true;
				}
			}
		}

		internal static void CancelInvokes(MonoBehaviour owner, string methodName)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (methodName == null || i.methodName == methodName));
		}

		private static void TickCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				c.Tick(endOfFrame);
			}
			coroutines.RemoveAll(c => c.done);
		}

		private static void TickAnimations()
		{
			List<Animation> animations = new List<Animation>();
			foreach (GameObject go in gameObjects)
			{
				foreach (Component c in go.components)
				{
					if (c is Animation)
					{
						animations.Add((Animation)c);
					}
				}
			}
			foreach (Animation a in animations)
			{
				a.Tick();
			}
		}

		private static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in gameObjects.ToArray())
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabledNow)
					{
						live.Add((MonoBehaviour)c);
					}
				}
			}
			return live;
		}

		private static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Live())
			{
				if (b.enabledNow && b.started)
				{
					Send(b, message, null);
				}
			}
		}

		internal static void BroadcastAll(string message, object value)
		{
			foreach (MonoBehaviour b in Live())
			{
				Send(b, message, value);
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = m.GetParameters().Length;
					if (m.Name == name && count <= 1 && !m.ContainsGenericParameters && (found == null || (count == 0 && found.GetParameters().Length == 1)))
					{
						found = m;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			methods[key] = found;
			return found;
		}

		internal static bool Send(MonoBehaviour target, string message, object value)
		{
			MethodInfo m = FindMethod(target.GetType(), message);
			if (m == null)
			{
				return false;
			}
			try
			{
				object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
				if (result is IEnumerator && target.gameObject.activeInHierarchy)
				{
					target.StartCoroutine((IEnumerator)result);
				}
			}
			catch (Exception e)
			{
				Report(e is TargetInvocationException ? e.InnerException : e);
			}
			return true;
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}
	}
}
