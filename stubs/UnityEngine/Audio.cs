// Stand-in for Unity 4's audio (AudioListener, AudioClip, AudioSource; engine not available here): nothing is heard; PlayOneShot is written to the host's log.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }

		static string NameOf(AudioClip c) { return c != null ? c.name : "null"; }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Host.Print("PlayOneShot " + NameOf(clip)); }
	}
}
