/*
 * Hides EndText on wake. After endWaitTime seconds it announces GameCompleteAction once and shows
 * EndText with a 2-second fade-in. Enter or keypad Enter reloads the level at any time.
 */
using UnityEngine;
using Framework.Utility;
using Framework;

namespace Project {
	public class DemonDeadLogic : CoreBehaviour
	{
		private UnityTimer endWaitTimer;
		
		public float endWaitTime = 2;

		GameObject endText;
		
		protected override void CoreAwake ()
		{
			endWaitTimer = new UnityTimer(endWaitTime, false);
			// A scene object named EndText must exist, because it is deactivated right away.
			endText = GameObject.Find("EndText");
			endText.SetActive(false);
		}
		
		protected override void CoreUpdate ()
		{
			if(!endWaitTimer.IsComplete()) {
				endWaitTimer.Advance();
				if(endWaitTimer.IsComplete()) {
					Announce(new DemonBrain.GameCompleteAction());
					endText.SetActive(true);
					endText.Interact(new FadeImage.FadeInAction(2f));
				}
			}
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
				Application.LoadLevel(Application.loadedLevel);
			}
		}

	}
}
