using LorvaTor;
using UnityEngine;
using UnityEngine.UI;

namespace ColorTwist {
	/// <summary>
	/// The tutorial panel, shown from Open until _GameManagerGUI.CloseTutorial hides it. Colour cubes
	/// and power-up cubes show their tutorial until ClosePermenent saves it as seen.
	/// </summary>
	public class TutorialController : LifeCycleAttacher {
		public Text Title;
		public Text Text;

		public bool IsShown => gameObject.activeSelf;

		public void Open(string i_Title, string i_Text, Color i_Color) {
			Title.text = i_Title;
			Title.color = i_Color;
			Text.text = i_Text;
			gameObject.SetActive(true);
		}

		public bool IsTutorialAvailable(Platform i_Platform) {
			return i_Platform != null &&
				((i_Platform.IsColored && !StorageManager.StorageData.IsColorCubeTutorialActivated) ||
				(i_Platform.IsPowerUpCube && !StorageManager.StorageData.IsPowerUpCubeTutorialActivated));
		}

		/// <summary>
		/// A cube that still has a tutorial to show turns only while the panel is up.
		/// </summary>
		public bool IsRotationAllowed(Platform i_Platform) {
			return IsShown || !IsTutorialAvailable(i_Platform);
		}

		/// <summary>
		/// Saves as seen each tutorial viewed AutoCloseTutorialAfterViews times in this run.
		/// </summary>
		public void ClosePermenent() {
			StorageData storageData = StorageManager.StorageData;
			if (_GameManager.Instance._TutorialColorShowed >= _GameManager.Instance.AutoCloseTutorialAfterViews)
				storageData.IsColorCubeTutorialActivated = true;
			if (_GameManager.Instance._TutorialPowerupShowed >= _GameManager.Instance.AutoCloseTutorialAfterViews)
				storageData.IsPowerUpCubeTutorialActivated = true;
			storageData.IsTutorialFinished = storageData.IsColorCubeTutorialActivated && storageData.IsPowerUpCubeTutorialActivated;
		}
	}
}
