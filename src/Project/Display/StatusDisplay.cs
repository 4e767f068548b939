/*
 * Each frame sets the health and stamina bar widths to 300 times the current value, so a value of
 * 1 gives 300 units. The y of sizeDelta is set to 0.
 */
using UnityEngine;
using Framework;
using Framework.Utility;
using Project.Actors.Player;

namespace Project.Display {
	public class StatusDisplay : CoreBehaviour {

		public Health playerHealth;
		public Stamina playerStamina;
		public RectTransform healthBar;
		public RectTransform staminaBar;
		
		protected override void CoreAwake ()
		{

		}
		
		protected override void CoreUpdate ()
		{
			healthBar.sizeDelta = new Vector2(playerHealth.health*300, 0f);
			staminaBar.sizeDelta = new Vector2(playerStamina.stamina*300, 0f);
		}

	}
}
