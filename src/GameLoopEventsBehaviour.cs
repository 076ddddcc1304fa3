/*
 * Lets buttons raise game loop events: each IGameLoopEvents method forwards to the same method on
 * Managers.Instance.Global.Game. The base button class offers these methods by name in the
 * inspector and calls the chosen one on click.
 */
using UnityEngine;
using LorvaTor;
using System.Linq.Expressions;
using System.Reflection;
using Sirenix.Utilities;

public class GameLoopEventsBehaviour : ButtonBehaviour, IGameLoopEvents
{
	protected override MethodInfo[] EventMethods => typeof(IGameLoopEvents).GetMethods();

	#region IGameLoopEvents
		
		public void OnGame_Continue()
		{
			Managers.Instance.Global.Game.OnGame_Continue ();
		}
		
		/// <summary>
		/// Picked from a button, the mode argument arrives as null and becomes the default eGameMode.
		/// </summary>
		public void OnGame_ModeSelection(eGameMode i_GameMode)
		{
			Managers.Instance.Global.Game.OnGame_ModeSelection (i_GameMode);
		}
		
		/// <summary>
		/// Unlike its neighbours this one is virtual, so a subclass can override what pre-game-over
		/// does.
		/// </summary>
		public virtual void OnGame_OnGamePreOver()
		{
			Managers.Instance.Global.Game.OnGame_OnGamePreOver();
		}
		
		public void OnGame_OnGameOver()
		{
			Managers.Instance.Global.Game.OnGame_OnGameOver ();
		}
		
		public void OnGame_Pause()
		{
			Managers.Instance.Global.Game.OnGame_Pause ();
		}
		
		public void OnGame_UnPause()
		{
			Managers.Instance.Global.Game.OnGame_UnPause ();
		}
		
		public void OnGame_Reset()
		{
			Managers.Instance.Global.Game.OnGame_Reset ();
		}
		
		public void OnGame_Start()
		{
			Managers.Instance.Global.Game.OnGame_Start ();
		}

	#endregion
}
