// Stand-in for Unity's AudioSource, AudioClip, AudioListener and Animation, written from the
// scripts' calls and Unity's documentation; not Unity's code. Nothing is heard: a source plays for
// its clip's length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds; an empty clip is over at once.</summary>
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		[System.NonSerialized] float startedAt = -1;

		public bool isPlaying
		{
			get { return startedAt >= 0 && clip != null && Time.time - startedAt < clip.length; }
		}
		public void Play() { startedAt = Time.time; }
		public void Stop() { startedAt = -1; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }

		internal override void OnWake()
		{
			if (playOnAwake && enabled && startedAt < 0) Play();
		}
	}

	public class AudioListener : Behaviour { }

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
	}
}
