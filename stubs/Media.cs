// Stand-in for the Unity engine's audio, particles and sprites: AudioSource, AudioClip,
// ParticleSystem, SpriteRenderer, Sprite, Gizmos. Nothing is drawn or heard; their state is kept.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>Host side: a silent clip of that many samples.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;
		public float minDistance = 1f;
		public float spatialBlend;
		public bool loop;
		public bool ignoreListenerPause;
		bool playing;
		float end;

		/// <summary>From Play until the clip's length has passed (loop keeps it) or Stop.</summary>
		public bool isPlaying
		{
			get { return playing && (loop || Time.unscaledTime < end); }
		}

		public void Play()
		{
			playing = clip != null;
			end = Time.unscaledTime + (clip != null ? clip.length : 0f);
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class ParticleSystem : Component
	{
		public struct MainModule
		{
			public float duration;
		}

		public MainModule main = new MainModule { duration = 5f };

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawRay(Vector3 from, Vector3 direction) { }
	}
}
