// Stand-in for the Unity engine: AudioSource and AudioClip. Plain holders; no sound is made.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal AudioClip()
		{
		}

		/// <summary>Length in seconds (0 for a blank clip).</summary>
		public float length { get; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }

		public float volume
		{
			get { return sourceVolume; }
			set { sourceVolume = Mathf.Clamp01(value); }
		}

		private float sourceVolume = 1f;

		/// <summary>True from Play until Stop.</summary>
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		/// <summary>A one-shot sound plays beside the clip and doesn't change isPlaying.</summary>
		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}
}
