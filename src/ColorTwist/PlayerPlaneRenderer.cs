using UnityEngine;

namespace ColorTwist {
	/// <summary>
	/// Marks the platforms the runner has rolled over: the platform's PlayerPlane sprite stays
	/// hidden until contact, then shows in the runner's colour.
	/// </summary>
	public class PlayerPlaneRenderer : MonoBehaviour {
		private PlayerBall m_Player;

		public void Init(Platform i_Platform, PlayerBall i_Player) {
			m_Player = i_Player;
			i_Platform.PlayerPlane.gameObject.SetActive(false);
		}

		public void RenderPlane(Platform i_Platform) {
			i_Platform.PlayerPlane.color = Utils.ParseColor(m_Player.Color);
			i_Platform.PlayerPlane.gameObject.SetActive(true);
		}
	}
}
