using UnityEngine;

namespace LorvaTor
{
	/// <summary>
	/// The scene's menu root: the screens are its children. Hands itself to MenuManager at
	/// OnInit_Init.
	/// </summary>
	public class MenuScreensRefs : LifeCycleAttacher, IInitializationEvents
	{
		public MessageBox MessageBox;

		public void OnInit_AppLaunch()
		{
		}

		public void OnInit_Init()
		{
			MenuManager.MenuScreensRefs = this;
		}
	}
}
