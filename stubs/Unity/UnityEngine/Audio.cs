// Stand-in for UnityEngine.AudioClip and AudioSource: sound is not played.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public void Play() { }
		public void Stop() { }
	}
}
