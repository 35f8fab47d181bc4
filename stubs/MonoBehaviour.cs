// Stand-in for the game engine, which can't be had here: script messages called by name, Invoke,
// coroutines and the frames that drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Component {
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal bool live;
		private bool awoken;
		private bool started;
		private readonly List<(string method, float time)> invokes = new List<(string, float)>();
		private readonly List<Routine> routines = new List<Routine>();

		private class Routine {
			public IEnumerator steps;
			public float wait;
		}

		public static void print(object message) {
			Debug.Log(message);
		}

		public void Invoke(string methodName, float time) {
			invokes.Add((methodName, time));
		}

		/// <summary>
		/// Runs the named method up to its first yield at once, then on by the frames.
		/// </summary>
		public void StartCoroutine(string methodName) {
			Routine routine = new Routine { steps = (IEnumerator)Send(methodName) };
			routines.Add(routine);
			Step(routine);
		}

		public void StopAllCoroutines() {
			routines.Clear();
		}

		private void Step(Routine routine) {
			if (!routine.steps.MoveNext()) {
				routines.Remove(routine);
				return;
			}
			routine.wait = routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0;
		}

		internal void SetLive(bool active) {
			if (active == live)
				return;
			live = active;
			if (!active)
				return;
			if (!awoken) {
				awoken = true;
				Send("Awake");
			}
			Send("OnEnable");
		}

		internal void RunFrame() {
			if (!started) {
				started = true;
				Send("Start");
			}
			if (live)
				Send("Update");
		}

		internal void Tick(float deltaTime) {
			for (int i = 0; i < invokes.Count; i++) {
				invokes[i] = (invokes[i].method, invokes[i].time - deltaTime);
			}
			foreach ((string method, float time) invoke in invokes.ToArray()) {
				if (invoke.time <= 0) {
					invokes.Remove(invoke);
					Send(invoke.method);
				}
			}
			foreach (Routine routine in routines.ToArray()) {
				routine.wait -= deltaTime;
				if (routine.wait <= 0 && routines.Contains(routine))
					Step(routine);
			}
		}

		/// <summary>
		/// Calls a message by name when the script has it. As the engine does, an exception in it
		/// is logged and the frame goes on.
		/// </summary>
		private object Send(string methodName) {
			Type type = GetType();
			if (!methods.TryGetValue((type, methodName), out MethodInfo method)) {
				method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				methods[(type, methodName)] = method;
			}
			try {
				return method?.Invoke(this, null);
			}
			catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
				return null;
			}
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	/// <summary>
	/// The host's side of the stand-in: runs the frames that the engine would run.
	/// </summary>
	public static class Engine {
		public const float frameTime = 0.05f;

		/// <summary>
		/// Runs frames for the given seconds: Start and Update of every active script, then its
		/// Invoke calls and coroutines that are due, then the objects destroyed in that frame.
		/// </summary>
		public static void Run(float seconds) {
			int frames = Math.Max(1, (int)Math.Round(seconds / frameTime));
			for (int frame = 0; frame < frames; frame++) {
				Time.deltaTime = frameTime;
				List<MonoBehaviour> active = new List<MonoBehaviour>();
				foreach (GameObject root in GameObject.roots.ToArray()) {
					Collect(root, active);
				}
				foreach (MonoBehaviour behaviour in active) {
					if (behaviour.live)
						behaviour.RunFrame();
				}
				foreach (MonoBehaviour behaviour in active) {
					behaviour.Tick(frameTime);
				}
				GameObject.DestroyPending();
			}
		}

		private static void Collect(GameObject gameObject, List<MonoBehaviour> active) {
			if (!gameObject.activeSelf)
				return;
			foreach (Component component in gameObject.components) {
				if (component is MonoBehaviour behaviour && behaviour.live)
					active.Add(behaviour);
			}
			foreach (Transform child in gameObject.transform.children) {
				Collect(child.gameObject, active);
			}
		}
	}
}
