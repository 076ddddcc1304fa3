using System.Collections;
using UnityEngine;

namespace ColorTwist {
	/// <summary>
	/// Lets the ball pass cubes of the wrong colour for PowerUpDuration.
	/// </summary>
	public class PowerUp_Protection : PowerUp {
		public void ActivateProtection() {
			SoundManager.PlaySFX(SoundManager.AbilityProtection);
			ActiveParticleEffect(true);
			_GameManager.Instance.Player.IsPowerUpProtection = true;
			// A second pick-up restarts the duration.
			StopAllCoroutines();
			StartCoroutine(ProtectionTimer());
		}

		private IEnumerator ProtectionTimer() {
			yield return new WaitForSeconds(PowerUpDuration);
			EndProtection();
		}

		private void EndProtection() {
			ActiveParticleEffect(false);
			if (!_GameManager.Instance.Player.IsPowerUpProtection)
				return;

			SoundManager.PlaySFX(SoundManager.AbilityProtectionPowerDown);
			_GameManager.Instance.Player.IsPowerUpProtection = false;
		}

		protected override void OnGameOverRevive() {
			StopAllCoroutines();
			EndProtection();
		}
	}
}
