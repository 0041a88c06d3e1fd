// Stand-in for UnityEngine.AudioClip: sound is not played.
namespace UnityEngine
{
	public class AudioClip : Object { }
}
