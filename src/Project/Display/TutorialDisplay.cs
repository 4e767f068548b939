/*
 * Fades a tutorial prompt in and waits for the key chosen by requiredKey: the right mouse button
 * or Dash for Dash, the left mouse button or Plant for Plant. On that press it fades out and,
 * fadeTime seconds later, activates next and hides itself.
 */
using UnityEngine;
using Framework;
using Framework.Utility;
using Project.Actors.Player;

namespace Project.Display {
	[RequireComponent(typeof(FadeImage))]
	public class TutorialDisplay : CoreBehaviour {

		public float fadeTime = 1f;
		public GameObject next;

		public RequiredKey requiredKey;

		private UnityTimer timer;
		private bool ending;

		public enum RequiredKey {
			Dash,
			Plant
		}
		
		protected override void CoreStart ()
		{
			timer = new UnityTimer(fadeTime, false);
			Interact(new FadeImage.FadeInAction(fadeTime));
		}
		
		protected override void CoreUpdate ()
		{
			bool success = false;
			switch(requiredKey) {
				case RequiredKey.Dash:
					if(Input.GetMouseButtonDown(1) || Input.GetButtonDown("Dash")) {
						success = true; 
					} 
					break;
				case RequiredKey.Plant:
					if(Input.GetMouseButtonDown(0) || Input.GetButtonDown("Plant")) {
						success = true; 
					} 
					break;
			}
			// Each further press resends the fade-out, but the timer keeps running from the first
			// press.
			if(success) {
				Interact(new FadeImage.FadeOutAction(fadeTime));
				ending = true;
			}
			if(ending) {
				timer.Advance();
				// If next is unset, the prompt stays active after fading.
				if(timer.IsComplete() && next != null) {
					next.SetActive(true);
					gameObject.SetActive(false);
				}
			} 
		}
	}
}
