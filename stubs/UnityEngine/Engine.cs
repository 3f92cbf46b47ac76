// Stand-in for the Unity engine's player loop, written for this project (not Unity's code): the
// start loads a scene, steps frames of game time, and prints the screen in place of a renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The longest frame that Wait steps, in milliseconds.</summary>
		public const int FrameMilliseconds = 100;

		internal static readonly List<Transform> roots = new List<Transform>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		// Game time in whole milliseconds, so that waits add up exactly.
		static long now;

		internal class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public long due;
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public long due;
		}

		/// <summary>Replaces the previous scene with an empty one, as loading a scene does.</summary>
		public static void NewScene()
		{
			roots.Clear();
			coroutines.Clear();
			invocations.Clear();
			now = 0;
		}

		static long Milliseconds(float seconds)
		{
			return (long)Math.Round(seconds * 1000.0);
		}

		internal static void Schedule(MonoBehaviour owner, string methodName, float seconds)
		{
			invocations.Add(new Invocation { owner = owner, methodName = methodName, due = now + Milliseconds(seconds) });
		}

		/// <summary>Runs the coroutine to its next yield and keeps it until it ends.</summary>
		internal static void Resume(Coroutine coroutine)
		{
			coroutines.Remove(coroutine);
			if (coroutine.routine.MoveNext())
			{
				WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
				coroutine.due = now + (wait == null ? 0 : Milliseconds(wait.seconds));
				coroutines.Add(coroutine);
			}
		}

		internal static void StopCoroutines(GameObject gameObject)
		{
			coroutines.RemoveAll(coroutine => coroutine.owner.gameObject == gameObject);
		}

		/// <summary>Lets that many seconds of game time pass, frame by frame.</summary>
		public static void Wait(float seconds)
		{
			for (long left = Milliseconds(seconds); left > 0; left -= FrameMilliseconds)
			{
				Step((int)Math.Min(left, FrameMilliseconds));
			}
		}

		/// <summary>
		/// One frame: Start, then Update, of every behaviour active in the hierarchy; then the
		/// coroutines whose wait is over, and the Invokes that are due.
		/// </summary>
		public static void Step(int milliseconds)
		{
			now += milliseconds;
			Time.deltaTime = milliseconds / 1000f;
			foreach (MonoBehaviour behaviour in ActiveComponents<MonoBehaviour>().ToList())
			{
				if (!behaviour.gameObject.notifiedActive)
				{
					continue;
				}
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
				behaviour.Call("Update");
			}
			foreach (Coroutine coroutine in coroutines.Where(c => c.due <= now).ToList())
			{
				if (coroutines.Contains(coroutine))
				{
					Resume(coroutine);
				}
			}
			foreach (Invocation invocation in invocations.Where(i => i.due <= now).OrderBy(i => i.due).ToList())
			{
				invocations.Remove(invocation);
				if (!invocation.owner.Call(invocation.methodName))
				{
					Debug.Log("Trying to Invoke method: " + invocation.methodName + " couldn't be called.");
				}
			}
		}

		internal static T FindObjectOfType<T>() where T : Object
		{
			return ActiveComponents<T>().FirstOrDefault();
		}

		/// <summary>Components of the objects active in the hierarchy, parents before children.</summary>
		static IEnumerable<T> ActiveComponents<T>() where T : class
		{
			Stack<Transform> open = new Stack<Transform>(Enumerable.Reverse(roots));
			while (open.Count > 0)
			{
				Transform node = open.Pop();
				if (!node.gameObject.activeSelf)
				{
					continue;
				}
				foreach (T component in node.gameObject.Components<T>())
				{
					yield return component;
				}
				for (int i = node.children.Count - 1; i >= 0; i--)
				{
					open.Push(node.children[i]);
				}
			}
		}

		/// <summary>
		/// The renderer's stand-in: a line for every object active in the hierarchy that has a Text
		/// (its text, and its colour when not white) or an Image (its sprite's name).
		/// </summary>
		public static string Screen()
		{
			StringBuilder screen = new StringBuilder();
			foreach (Component part in ActiveComponents<Component>())
			{
				if (part is Text text)
				{
					screen.AppendLine(part.gameObject.name + ": " + text.text + (text.color.Equals(Color.white) ? "" : " (" + text.color + ")"));
				}
				else if (part is Image image)
				{
					screen.AppendLine(part.gameObject.name + ": [" + image.sprite?.name + "]");
				}
			}
			return screen.ToString();
		}
	}
}
