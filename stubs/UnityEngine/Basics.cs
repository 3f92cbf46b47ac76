// Stand-in for the Unity engine, written for this project from the scripts' calls (not Unity's
// code): values, time, randomness, logging, the data folder, and placeholder art and sound.
using System;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		/// <summary>Moves current toward target by at most maxDistanceDelta, landing on target exactly.</summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			if (distance <= maxDistanceDelta || distance == 0)
			{
				return target;
			}
			float part = maxDistanceDelta / distance;
			return new Vector3(current.x + (target.x - current.x) * part, current.y + (target.y - current.y) * part, current.z + (target.z - current.z) * part);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public override string ToString()
		{
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public static class Time
	{
		/// <summary>The length of the current frame in seconds, set by the frame step.</summary>
		public static float deltaTime;
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// The folder named by PERSISTENT_DATA_PATH, else one under the user's local application
		/// data; created when missing.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "FoodStall");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	/// <summary>Blank placeholder art: only its name.</summary>
	public class Sprite : Object
	{
	}

	/// <summary>Blank placeholder sound: only its name.</summary>
	public class AudioClip : Object
	{
	}

	public class Animator : Component
	{
		/// <summary>The state last asked for.</summary>
		public string state;

		public void Play(string stateName)
		{
			state = stateName;
		}
	}

	/// <summary>The speaker's stand-in: it logs the name of each clip it plays.</summary>
	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("Sound: " + clip.name);
		}
	}
}
