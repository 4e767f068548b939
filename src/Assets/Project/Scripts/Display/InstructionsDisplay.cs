/*
 * On the first frame any key is held, sends one FadeOutAction of fadeTime seconds to this object's
 * FadeImage; later presses are ignored.
 */
using Framework;
using UnityEngine;

namespace Assets.Project.Scripts.Display {
	[RequireComponent(typeof(FadeImage))]
	class InstructionsDisplay : CoreBehaviour {
		public float fadeTime = 3f;
		private bool fading;

		protected override void CoreAwake() {

		}

		protected override void CoreUpdate() {
			if (Input.anyKey && !fading) {
				Interact(new FadeImage.FadeOutAction(fadeTime));
				fading = true;
			}
		}
	}
}
