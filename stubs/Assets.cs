// Stand-in for the game engine, which can't be had here: sprites and clips are blank placeholders
// with a name, and the audio source is the speaker, writing what it plays to standard output.
using System;

namespace UnityEngine {
	public class Sprite : Object {
		public Sprite(string name) {
			this.name = name;
		}
	}

	public class AudioClip : Object {
		public float length;

		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : MonoBehaviour {
		public AudioClip clip;

		public void Play() {
			Console.WriteLine("(sound: " + clip.name + ")");
		}
	}
}
