// Stands in for the Unity engine: its frame loop, time, input, scenes and the other statics that
// the game's scripts call. Engine and the public members the scripts don't call are the host's
// side, through which example/ and the tests do the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public bool invoke;
			public int frame;
			public float due;
		}

		internal static List<Routine> routines = new List<Routine>();
		static float clock;
		// Frames of 0.1 s add up to a little less than whole seconds in floats.
		const float Slack = 0.0001f;
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// One frame of dt seconds: the loads asked for since the last frame, Awake for each newly
		/// active script, Start before its first Update, Update, then due coroutines, invokes and
		/// timed destroys.
		/// </summary>
		public static void Frame(float dt) {
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			clock += Time.deltaTime;
			SceneManager.Apply();
			while(Active().Any(b => !b.awoken)) {
				foreach(MonoBehaviour b in Active()) {
					if(On(b) && !b.awoken) {
						b.awoken = true;
						Call(b, "Awake", null);
					}
				}
			}
			foreach(MonoBehaviour b in Active()) {
				if(On(b) && b.awoken && !b.started) {
					b.started = true;
					Call(b, "Start", null);
				}
			}
			foreach(MonoBehaviour b in Active()) {
				if(On(b) && b.started) {
					Call(b, "Update", null);
				}
			}
			foreach(Routine r in routines.ToArray()) {
				if(!ReferenceEquals(r.owner, null) && !r.owner) {
					routines.Remove(r);
				}
				else if(r.frame < Time.frameCount && clock >= r.due - Slack) {
					Step(r);
				}
			}
		}

		/// <summary>
		/// Sets fields by name, private [SerializeField] ones too, as the engine fills them from a
		/// scene: Set(player, "speed", 5f, "invincibleTime", 1f).
		/// </summary>
		public static void Set(object target, params object[] pairs) {
			for(int i = 0; i < pairs.Length; i += 2) {
				target.GetType().GetField((string)pairs[i], Members).SetValue(target, pairs[i + 1]);
			}
		}

		static List<MonoBehaviour> Active() {
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool On(MonoBehaviour b) {
			return b && b.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Runs the routine to its first yield at once; the frame runs the rest.
		/// </summary>
		internal static void Run(MonoBehaviour owner, IEnumerator steps, bool invoke) {
			Routine r = new Routine { owner = owner, steps = steps, invoke = invoke };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r) {
			r.frame = Time.frameCount;
			bool more = false;
			try {
				more = r.steps.MoveNext();
			}
			catch(Exception e) {
				Report(e);
			}
			if(!more) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.due = clock + (wait == null ? 0 : wait.seconds);
		}

		internal static IEnumerator Later(float time, Action act) {
			yield return new WaitForSeconds(time);
			act();
		}

		/// <summary>
		/// Calls the method of that name, public or not, with the value where it takes one; false
		/// when the target has no such method. What the method throws is written out, as the engine
		/// does, and the caller goes on.
		/// </summary>
		internal static bool Call(object target, string method, object value) {
			MethodInfo m = target.GetType().GetMethod(method, Members);
			if(m == null) {
				return false;
			}
			try {
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch(Exception e) {
				Report(e);
			}
			return true;
		}

		static void Report(Exception e) {
			e = e.InnerException ?? e;
			Debug.Log(e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim());
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Input {
		static Dictionary<string, float> now = new Dictionary<string, float>(), before = now;

		/// <summary>
		/// The host says which buttons, keys and axes (with their values) are held in this frame.
		/// </summary>
		public static void Hold(Dictionary<string, float> held) {
			before = now;
			now = held;
		}

		public static float GetAxis(string name) {
			float value;
			now.TryGetValue(name, out value);
			return value;
		}

		public static float GetAxisRaw(string name) {
			return GetAxis(name);
		}

		public static bool GetButton(string name) {
			return now.ContainsKey(name);
		}

		public static bool GetButtonDown(string name) {
			return now.ContainsKey(name) && !before.ContainsKey(name);
		}

		public static bool GetButtonUp(string name) {
			return before.ContainsKey(name) && !now.ContainsKey(name);
		}

		public static bool GetKeyDown(string name) {
			return GetButtonDown(name);
		}
	}

	public static class Application {
		public static int loadedLevel;
		public static bool quit;

		public static void Quit() {
			quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Cursor {
		public static bool visible;
	}

	public static class Screen {
		public static int width = 1920, height = 1080;
	}

	public class AsyncOperation {
		public bool isDone;
		public float progress;
		internal string scene;
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager {
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static List<AsyncOperation> loads = new List<AsyncOperation>();
		static int next = -1;

		/// <summary>
		/// The host registers each scene, in build order, as a name and what builds its objects.
		/// </summary>
		public static void Add(string name, Action build) {
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void LoadScene(int index) {
			next = index;
		}

		/// <summary>
		/// Only additive loads are asked for: the scene is built beside the others.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode) {
			AsyncOperation load = new AsyncOperation { scene = name };
			loads.Add(load);
			return load;
		}

		/// <summary>
		/// The frame builds what was asked for before anything runs, so that no scene changes in
		/// the middle of one.
		/// </summary>
		internal static void Apply() {
			if(next >= 0) {
				foreach(GameObject g in GameObject.all.ToArray()) {
					Object.Destroy(g);
				}
				loads.Clear();
				Application.loadedLevel = next;
				next = -1;
				scenes[Application.loadedLevel].Value();
			}
			foreach(AsyncOperation load in loads.ToArray()) {
				loads.Remove(load);
				scenes.First(s => s.Key == load.scene).Value();
				load.isDone = true;
				load.progress = 1;
			}
		}
	}
}
