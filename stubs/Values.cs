// Stand-in for the game engine, which can't be had here: colours, vectors, maths, random numbers
// and the log, with only the members that src/ and example/ call.
using System;

namespace UnityEngine {
	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1f) {
		}

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color yellow { get { return new Color(1, 1, 0); } }
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	}

	public static class Mathf {
		public static int FloorToInt(float f) {
			return (int)Math.Floor(f);
		}

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public static class Random {
		private static readonly System.Random random = new System.Random();

		/// <summary>
		/// The maximum is left out.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.Error.WriteLine("Warning: " + message);
		}
	}
}
