/*
 * Jitters the camera sideways while a shake is active; any globally broadcast ShakeAction sets
 * range, time and speed and restarts the timer. Each frame the offset is a random amount along
 * transform.right within plus or minus range, multiplied by speed. When the shake ends, the
 * position snaps back to where it was at wake.
 */
using UnityEngine;
using Framework;
using Framework.Utility;

namespace Project.Effects {
	public class CameraShake : CoreBehaviour {

		public class ShakeAction : CoreAction {
			public float shakeRange;
			public float shakeTime;
			public float shakeSpeed;

			public ShakeAction(float shakeRange = 1f, float shakeTime = 0.2f, float shakeSpeed = 1f) {
				this.shakeRange = shakeRange;
				this.shakeTime = shakeTime;
				this.shakeSpeed = shakeSpeed;
			}
		}

		private bool shaking;

		private UnityTimer shakeTimer;
		private Vector3 localStartPosition;
		private float shakeRange = 1f;
		private float shakeTime = 0.2f;
		private float shakeSpeed = 1f;

		protected override void CoreAwake ()
		{
			AddGlobalActionHandler<ShakeAction>(this, Shake);
			localStartPosition = transform.localPosition;
		}

		protected override void CoreUpdate ()
		{
			if(shaking) {
				// The offset is rebuilt from localStartPosition every frame, so it never
				// accumulates; range 0.15 and speed 5 give up to 0.75 units.
				transform.localPosition =  localStartPosition + transform.right * Random.Range(-shakeRange, shakeRange) * shakeSpeed;
				shakeTimer.Advance();
				if(shakeTimer.IsComplete()) {
					shaking = false;
					shakeTimer.Reset();
				}
			} else {
				transform.localPosition = localStartPosition;
			}
		}

		private void Shake(ShakeAction action) {
			shakeTime = action.shakeTime;
			shakeRange = action.shakeRange;
			shakeSpeed = action.shakeSpeed;
			// A new shake replaces any running one instead of extending it.
			shakeTimer = new UnityTimer(shakeTime, false);
			shaking = true;
		}
	}
}
