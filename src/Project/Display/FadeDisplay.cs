/*
 * Fades its FadeImage out over enterTimer when the scene starts. Global handlers fade it back in
 * over exitTime on game over, or over twice exitTime (6 s with the default) on game completion.
 */
using UnityEngine;
using Framework;
using Framework.Utility;
using Project.Actors.Player;

namespace Project.Display {
	[RequireComponent(typeof(FadeImage))]
	public class FadeDisplay : CoreBehaviour {
		
		public float enterTimer = 3f;
		public float exitTime = 3f;
		
		protected override void CoreAwake ()
		{
			AddGlobalActionHandler<TwoButtonPlayerInput.GameOverAction>(this, Exit);
			AddGlobalActionHandler<DemonBrain.GameCompleteAction>(this, LongExit);
		}

		protected override void CoreStart ()
		{
			Interact(new FadeImage.FadeOutAction(enterTimer));
		}

		protected override void CoreUpdate ()
		{

		}

		private void Exit(TwoButtonPlayerInput.GameOverAction action) {
			Interact(new FadeImage.FadeInAction(exitTime));
		}

		private void LongExit(DemonBrain.GameCompleteAction action) {
			Interact(new FadeImage.FadeInAction(exitTime * 2));
		}

	}
}
