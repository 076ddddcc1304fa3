using System.Collections;
using UnityEngine;

namespace ColorTwist {
	/// <summary>
	/// Runs the ball at SpeedFactor times the speed captured at game start for PowerUpDuration. A
	/// factor above 1 is the speed boost, below 1 the slow down.
	/// </summary>
	public class PowerUp_SpeedBoost : PowerUp {
		public float SpeedFactor = 2;

		public void SpeedChange() {
			SoundManager.PlaySFX(SpeedFactor > 1 ? SoundManager.AbilitySpeedBoost : SoundManager.AbilitySlowDown);
			// A pick-up ends the speed change it replaces, so that one's timer cannot end this one. A
			// second pick-up restarts the duration.
			foreach (PowerUp_SpeedBoost speedChange in _GameManager.Instance.Player.GetComponentsInChildren<PowerUp_SpeedBoost>()) {
				speedChange.StopAllCoroutines();
				speedChange.ActiveParticleEffect(false);
			}
			ActiveParticleEffect(true);
			_GameManager.Instance.PowerUpSpeedChange.isActive = true;
			_GameManager.Instance.Player.Speed = _GameManager.Instance.PowerUpSpeedChange.OriginalSpeed * SpeedFactor;
			StartCoroutine(SpeedChangeTimer());
		}

		/// <summary>
		/// A coroutine rather than a tween, so the tutorial's DOTween.PauseAll does not hold the
		/// effect on.
		/// </summary>
		private IEnumerator SpeedChangeTimer() {
			yield return new WaitForSeconds(PowerUpDuration);
			EndSpeedChange();
		}

		private void EndSpeedChange() {
			ActiveParticleEffect(false);
			if (!_GameManager.Instance.PowerUpSpeedChange.isActive)
				return;

			_GameManager.Instance.PowerUpSpeedChange.isActive = false;
			// A ball the tutorial holds stays held; the tutorial's close restores its speed.
			if (!_GameManagerGUI.Instance.TutorialController.IsShown)
				_GameManager.Instance.Player.Speed = _GameManager.Instance.PowerUpSpeedChange.OriginalSpeed;
			// The model is looked up with inactive ones included, as the ball is hidden on revive.
			var animator = _GameManager.Instance.Player.ModelContainer.GetComponentInChildren<Animator>(true);
			animator.SetBool("IsSpeedRun", false);
			animator.SetBool("IsSlowDown", false);
		}

		protected override void OnGameOverRevive() {
			StopAllCoroutines();
			EndSpeedChange();
		}
	}
}
