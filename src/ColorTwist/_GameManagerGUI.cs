using UnityEngine;

namespace ColorTwist {
	public class _GameManagerGUI : MonoBehaviour {
		private static _GameManagerGUI m_Instance;
		public TutorialController TutorialController;
		[Tooltip("Shown when the run's score passes the high score")]
		public GameObject HighScore;

		public static _GameManagerGUI Instance {
			get {
				if (m_Instance == null)
					m_Instance = FindObjectOfType<_GameManagerGUI>();
				return m_Instance;
			}
		}

		public void OpenHighScore() {
			HighScore.SetActive(true);
		}

		public void CloseTutorial() {
			TutorialController.gameObject.SetActive(false);
		}
	}
}
