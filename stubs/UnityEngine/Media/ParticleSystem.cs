// Stand-in for Unity's UnityEngine.ParticleSystem (not Unity's code): playing, emission and start colour as plain state; no particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		private bool m_Emitting = true;
		private bool m_IsPlaying;

		public Color startColor = Color.white;

		public bool isPlaying => m_IsPlaying;

		public EmissionModule emission => new EmissionModule(this);

		public void Play() { m_IsPlaying = true; }

		public void Stop() { m_IsPlaying = false; }

		/// <summary>A handle that writes through to its particle system, as Unity's modules do.</summary>
		public struct EmissionModule
		{
			private readonly ParticleSystem m_System;

			internal EmissionModule(ParticleSystem system) { m_System = system; }

			public bool enabled
			{
				get { return m_System.m_Emitting; }
				set { m_System.m_Emitting = value; }
			}
		}
	}
}
