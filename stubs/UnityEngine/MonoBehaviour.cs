// Stand-in for the Unity engine, written for this project from the scripts' calls (not Unity's
// code): behaviours, whose private Awake, OnEnable, OnDisable, Start and Update are found by name.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		bool awoken;
		internal bool started;

		/// <summary>Awake the first time only, then OnEnable.</summary>
		internal void Enable()
		{
			if (!awoken)
			{
				awoken = true;
				Call("Awake");
			}
			Call("OnEnable");
		}

		/// <summary>Calls the method of that name with no parameters; false when there is none.</summary>
		internal bool Call(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			method?.Invoke(this, null);
			return method != null;
		}

		/// <summary>Calls the named method after that much game time, even if this object is deactivated meanwhile.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(this, methodName, time);
		}

		/// <summary>Runs the routine to its first yield now; the frame steps resume it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(new Engine.Coroutine { owner = this, routine = routine });
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
