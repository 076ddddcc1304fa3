using System.Collections;
using UnityEngine;

namespace ColorTwist {
	/// <summary>
	/// Doubles the value of the gems collected for PowerUpDuration.
	/// </summary>
	public class PowerUp_DoubleScore : PowerUp {
		public void IncreaseGemValue() {
			SoundManager.PlaySFX(SoundManager.AbilityMoneyDouble);
			ActiveParticleEffect(true);
			ScoreManager.Instance.MultiplicationScoreFactor = 2;
			// A second pick-up restarts the duration.
			StopAllCoroutines();
			StartCoroutine(GemValueTimer());
		}

		private IEnumerator GemValueTimer() {
			yield return new WaitForSeconds(PowerUpDuration);
			EndGemValue();
		}

		private void EndGemValue() {
			ActiveParticleEffect(false);
			ScoreManager.Instance.MultiplicationScoreFactor = 1;
		}

		protected override void OnGameOverRevive() {
			StopAllCoroutines();
			EndGemValue();
		}
	}
}
