// Stands in for the Unity engine's built-in components, UI and audio, with only the members that
// the game's scripts call. Nothing is drawn or heard: a sound played is written to the console.
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Component {
		Dictionary<string, float> parameters = new Dictionary<string, float>();

		public void SetFloat(string name, float value) {
			parameters[name] = value;
		}

		public float GetFloat(string name) {
			float value;
			parameters.TryGetValue(name, out value);
			return value;
		}

		public void SetBool(string name, bool value) {
			SetFloat(name, value ? 1 : 0);
		}

		public bool GetBool(string name) {
			return GetFloat(name) != 0;
		}

		public void SetInteger(string name, int value) {
			SetFloat(name, value);
		}

		public int GetInteger(string name) {
			return (int)GetFloat(name);
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	/// <summary>
	/// A one-shot plays for the frame that it starts in.
	/// </summary>
	public class AudioSource : Component {
		int playedFrame = -1;

		public bool isPlaying {
			get { return playedFrame == Time.frameCount; }
		}

		public void PlayOneShot(AudioClip clip) {
			if(AudioListener.volume > 0) {
				Debug.Log("(sound) " + clip.name);
			}
			playedFrame = Time.frameCount;
		}

		public void Stop() {
			playedFrame = -1;
		}
	}

	public class Rigidbody2D : Component {}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	public class Camera : Component {
		public float orthographicSize;

		public static Camera main {
			get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); }
		}
	}

	/// <summary>
	/// Editor drawing: nothing to do here.
	/// </summary>
	public static class Gizmos {
		public static Color color;

		public static void DrawWireCube(Vector3 center, Vector3 size) {}
	}
}

namespace UnityEngine.UI {
	public class Slider : Component {
		public float value;
	}

	public class Image : Component {
		public float fillAmount = 1;
	}
}

namespace UnityEngine.Audio {
	/// <summary>
	/// Keeps the levels of the parameters that it exposes.
	/// </summary>
	public class AudioMixer {
		public Dictionary<string, float> exposed = new Dictionary<string, float>();

		public bool SetFloat(string name, float value) {
			if(!exposed.ContainsKey(name)) {
				return false;
			}
			exposed[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) {
			return exposed.TryGetValue(name, out value);
		}
	}
}
