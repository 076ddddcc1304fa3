using UnityEngine.SceneManagement;

namespace LorvaTor
{
	public class GameSceneManagerBase : LifeCycleAttacher
	{
		/// <summary>
		/// Loads the main scene, build index 0, again.
		/// </summary>
		public void ReloadMainScene()
		{
			SceneManager.LoadScene(0);
		}
	}
}
