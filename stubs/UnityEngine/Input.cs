// Stands in for the Unity engine: Input, fed by the host (keys, a tap as mouse button and touch, on an object at the
// screen's centre or at a screen point, fingers held and moved as touches).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Turns host-queued keys, taps and fingers into one frame's input at BeginFrame.
	/// </summary>
	public static class Input
	{
		internal static List<KeyCode> pendingKeys = new List<KeyCode>();
		internal static GameObject pendingTap;
		internal static Vector3? pendingPoint;
		internal static GameObject tapTarget;
		private static List<KeyCode> keysDown = new List<KeyCode>();
		private static bool mouseDown;
		private static bool mouseUp;
		private static Touch[] touches = new Touch[0];
		internal static Vector2[] fingers = new Vector2[0];
		private static Vector2[] held = new Vector2[0];

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return touches.Length; } }

		static Input()
		{
			Reset();
		}

		internal static void Reset()
		{
			pendingKeys.Clear();
			pendingTap = null;
			pendingPoint = null;
			tapTarget = null;
			keysDown.Clear();
			mouseDown = false;
			mouseUp = false;
			touches = new Touch[0];
			fingers = new Vector2[0];
			held = new Vector2[0];
			mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		}

		internal static void BeginFrame()
		{
			keysDown = new List<KeyCode>(pendingKeys);
			pendingKeys.Clear();
			mouseUp = mouseDown;
			mouseDown = pendingTap != null || pendingPoint != null;
			if (mouseDown)
			{
				tapTarget = pendingTap;
				mousePosition = pendingPoint ?? new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			}
			else if (!mouseUp)
			{
				tapTarget = null;
			}
			pendingTap = null;
			pendingPoint = null;
			touches = mouseDown || mouseUp ? new Touch[] { new Touch { position = mousePosition, phase = mouseDown ? TouchPhase.Began : TouchPhase.Ended } } : new Touch[0];
			if (fingers.Length > 0 || held.Length > 0)
			{
				// held fingers (a drag, a pinch): each touch against the last frame's, a frame of Ended when lifted
				Vector2[] now = fingers.Length > 0 ? fingers : held;
				touches = new Touch[now.Length];
				for (int i = 0; i < now.Length; i++)
				{
					bool before = i < held.Length;
					TouchPhase phase = fingers.Length == 0 ? TouchPhase.Ended : !before ? TouchPhase.Began : now[i] == held[i] ? TouchPhase.Stationary : TouchPhase.Moved;
					touches[i] = new Touch { position = now[i], deltaPosition = before ? now[i] - held[i] : Vector2.zero, phase = phase };
				}
				held = fingers;
			}
		}

		/// <summary>
		/// Same as GetKeyDown here: true only in the frame after PressKey, where Unity keeps GetKey
		/// true while the key is held; GetMouseButton likewise matches GetMouseButtonDown.
		/// </summary>
		public static bool GetKey(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		/// <summary>
		/// Always 0, where Unity reads the named axis.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			return 0f;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}
}
