using Sirenix.OdinInspector;
using UnityEngine;

namespace LorvaTor
{
	public class MenuManagerBase : LifeCycleAttacher
	{
		/// <summary>
		/// Set by the scene's MenuScreensRefs at OnInit_Init.
		/// </summary>
		[ReadOnly]
		public MenuScreensRefs MenuScreensRefs;

		/// <summary>
		/// Opens the screen of that object name among MenuScreensRefs' children, active or not.
		/// </summary>
		public void OpenMenuScreen(string i_ScreenName)
		{
			foreach (MenuScreenBase screen in MenuScreensRefs.GetComponentsInChildren<MenuScreenBase>(true))
			{
				if (screen.name == i_ScreenName)
				{
					screen.Open();
					return;
				}
			}
			Debug.LogErrorFormat("{0}:{1}() - no screen named {2}", name, nameof(OpenMenuScreen), i_ScreenName);
		}
	}
}
