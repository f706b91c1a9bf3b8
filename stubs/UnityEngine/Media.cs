// Stand-in for the Unity engine (not Unity's code): animation, sound and art assets. Nothing is
// drawn or heard; an Animation remembers the clip last played.
namespace UnityEngine {
	public class AnimationClip : Object { }
	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Canvas : Behaviour { }

	public class Animation : Behaviour {
		string playing;
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation, float fadeLength) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class AudioSource : Behaviour {
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
	}
}
