// Stand-in for Unity's UnityEngine.AudioSource, AudioClip and UnityEngine.Audio.AudioMixer (not Unity's code): playback as plain state on unscaled time; nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public class AudioSource : Behaviour
	{
		private bool m_Playing;
		private float m_EndTime;

		public AudioClip clip;
		public bool loop;

		/// <summary>True from Play until Stop, or until a clip that does not loop has run its length.</summary>
		public bool isPlaying => m_Playing && (loop || Time.unscaledTime < m_EndTime);

		public void Play()
		{
			if (clip == null)
				return;
			m_Playing = true;
			m_EndTime = Time.unscaledTime + clip.length;
		}

		public void Stop() { m_Playing = false; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		private readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			m_Values[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) => m_Values.TryGetValue(name, out value);
	}
}
