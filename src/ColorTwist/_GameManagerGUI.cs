/*
 * Exposes two scene-assigned UI objects: OpenHighScore activates the high-score object, and
 * CloseTutorial deactivates the tutorial controller's object.
 */
using LorvaTor;
using UnityEngine;

namespace ColorTwist {
	public class _GameManagerGUI : Singleton<_GameManagerGUI> {
		public TutorialController TutorialController;
		[Tooltip("Shown when the run's score passes the high score")]
		public GameObject HighScore;

		public void OpenHighScore() {
			HighScore.SetActive(true);
		}

		public void CloseTutorial() {
			TutorialController.gameObject.SetActive(false);
		}
	}
}
