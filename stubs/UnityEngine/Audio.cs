// Stand-in for the Unity engine: AudioSource (Play marks it playing). Nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing;
		float playedFor;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public bool isPlaying { get { return playing; } }

		// Plays until Stop; a clip with a length ends after it (unless looping).
		public void Play() { playing = true; playedFor = 0f; }
		public void Stop() { playing = false; playedFor = 0f; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		internal override bool HasEngineUpdate { get { return true; } }
		internal override void EngineUpdate(float dt)
		{
			if (!playing) return;
			playedFor += dt * pitch;
			if (!loop && clip != null && clip.length > 0f && playedFor >= clip.length) { playing = false; playedFor = 0f; }
		}
	}
}
