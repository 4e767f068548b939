/*
 * Tracks a stamina pool that other components change by sending actions: UseStaminaAction
 * subtracts, RecoverStaminaAction adds and ConsumeStaminaAction empties it. Each frame a 1-second
 * regen timer is advanced. When it has completed and stamina is below maxStamina, it adds
 * staminaRegenRate and restarts. The value is then clamped into 0..maxStamina.
 */
using UnityEngine;
using Framework;
using Framework.StatSystem;
using Framework.Utility;

namespace Project.Actors.Player {
	public class Stamina : CoreBehaviour {

		public Stat maxStamina = new Stat(1);
		public Stat staminaRegenRate = new Stat(0.1f);
		public float stamina = 1;

		private UnityTimer regenTimer = new UnityTimer(1f, false);

		public class UseStaminaAction : CoreAction {
			public float amount;
			
			public UseStaminaAction(float amount) {
				this.amount = amount;
			}		
		}

		public class RecoverStaminaAction : CoreAction {
			public float amount;
			
			public RecoverStaminaAction(float amount) {
				this.amount = amount;
			}		
		}

		public class ConsumeStaminaAction : CoreAction {

		}

		protected override void CoreAwake ()
		{
			AddActionHandler<UseStaminaAction>(UseStamina);
			AddActionHandler<ConsumeStaminaAction>(ConsumeStamina);
			AddActionHandler<RecoverStaminaAction>(RecoverStamina);
			// Starts full; the Stat is assigned straight to the float, as it is in the clamp
			// below.
			stamina = maxStamina;
		}

		protected override void CoreUpdate ()
		{
			regenTimer.Advance();
			// While stamina is full the timer stays complete without a reset, so regen resumes on
			// the first frame after stamina drops. For example, from 0.5 at rate 0.1 it takes five
			// ticks to reach 1.
			if(regenTimer.IsComplete() && stamina < maxStamina) {
				stamina += staminaRegenRate;
				regenTimer.Reset();
			}
			stamina = Mathf.Clamp(stamina, 0, maxStamina);

		}

		private void UseStamina(UseStaminaAction action) {
			// Stamina can go negative here; the clamp in the next CoreUpdate raises it back to 0.
			stamina -= action.amount;
		}

		private void ConsumeStamina(ConsumeStaminaAction action) {
			stamina = 0;
		}

		private void RecoverStamina(RecoverStaminaAction action) {
			stamina += action.amount;
		}

		
	}
}
