/*
 * Shows a card for duration seconds: it fades in on start and begins fading out fadeTime before
 * the end. It then activates next or, if next is unset, loads the following level, and deactivates
 * itself.
 */
using UnityEngine;
using Framework;
using Framework.Utility;

namespace Project.Display {
	[RequireComponent(typeof(FadeImage))]
	public class IntroDisplay : CoreBehaviour {

		public float duration = 5f;
		public float fadeTime = 1f;
		public GameObject next;
		public bool skippable;

		private UnityTimer timer;
		private bool ending;
		
		protected override void CoreStart ()
		{
			timer = new UnityTimer(duration, false);
			Interact(new FadeImage.FadeInAction(fadeTime));
		}

		protected override void CoreUpdate ()
		{
			if(!timer.IsComplete()) {
				timer.Advance();
				// With duration 5 and fadeTime 1, the fade-out starts at 4 s; ending keeps it from
				// being resent every frame.
				if(timer.GetCurrent() >= timer.GetEnd() - fadeTime && !ending) {
					Interact(new FadeImage.FadeOutAction(fadeTime));
					ending = true;
				}
				// A skip needs skippable set and at least fadeTime elapsed, so the fade-in can't
				// be cut short. On the last level nothing is loaded.
				if(timer.IsComplete() || (Input.anyKeyDown && skippable && timer.GetCurrent() >= fadeTime)) {
					if(next != null) {
						next.SetActive(true);
					} else {
						if(Application.loadedLevel < Application.levelCount - 1) {
							Application.LoadLevel(Application.loadedLevel+1);
						}
					}
					gameObject.SetActive(false);
				}
			}
		}
	}
}
