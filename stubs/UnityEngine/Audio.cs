// Stand-in for Unity 4's audio (AudioListener, AudioClip, AudioSource; engine not available here): nothing is heard; Play and PlayOneShot are written to the host's log.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name, float length = 0f)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing;
		float m_Started;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }

		// Playing from Play until Stop or, unless looping, until the clip's length has passed.
		public bool isPlaying
		{
			get { return m_Playing && clip != null && (loop || Time.time - m_Started < clip.length); }
		}

		static string NameOf(AudioClip c) { return c != null ? c.name : "null"; }

		public void Play()
		{
			Host.Print("play " + NameOf(clip));
			m_Playing = true;
			m_Started = Time.time;
		}

		public void Stop() { m_Playing = false; }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Host.Print("PlayOneShot " + NameOf(clip)); }
	}
}
