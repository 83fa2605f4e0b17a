// Stands in for the Unity engine: Coroutine, a running IEnumerator stepped by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Runs a routine and yielded enumerators as a stack, waiting a frame, seconds, an operation,
	/// another coroutine or a custom instruction; an exception ends it.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		private Stack<IEnumerator> stack = new Stack<IEnumerator>();
		private object waitFor;
		private float resumeAt;
		private int resumeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal void Tick(bool endOfFrame)
		{
			if (done || (waitFor is WaitForEndOfFrame) != endOfFrame || Time.frameCount < resumeFrame)
			{
				return;
			}
			if (waitFor is WaitForSeconds && Time.time < resumeAt)
			{
				return;
			}
			if (waitFor is AsyncOperation && !((AsyncOperation)waitFor).isDone)
			{
				return;
			}
			if (waitFor is Coroutine && !((Coroutine)waitFor).done)
			{
				return;
			}
			if (waitFor is CustomYieldInstruction && ((CustomYieldInstruction)waitFor).keepWaiting)
			{
				return;
			}
			Run();
		}

		internal void Run()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					EngineHost.Report(e);
					done = true;
					return;
				}
				if (!moved)
				{
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				object value = top.Current;
				if (value is IEnumerator && !(value is CustomYieldInstruction))
				{
					stack.Push((IEnumerator)value);
					continue;
				}
				waitFor = value;
				resumeFrame = value is WaitForEndOfFrame ? Time.frameCount : Time.frameCount + 1;
				if (value is WaitForSeconds)
				{
					resumeAt = Time.time + ((WaitForSeconds)value).seconds;
				}
				return;
			}
		}
	}
}
