/*
 * On any player DeadAction, sets a flag. On its next update it replaces itself with revivalObject
 * at its own position. If revivalObject is unset, it stays flagged and does nothing.
 */
using UnityEngine;
using Framework;
using Project.Actors.Player;

namespace Project {
	public class Reviver : CoreBehaviour
	{
		public GameObject revivalObject;

		private bool pop;
		protected override void CoreAwake ()
		{
			AddGlobalActionHandler<TwoButtonPlayerInput.DeadAction>(this, Transform);
		}

		protected override void CoreUpdate ()
		{
			if(pop) {
				if(revivalObject != null) {
					Instantiate(revivalObject, transform.position, new Quaternion());
					Destroy(gameObject);
				}
			}
		}

		private void Transform(TwoButtonPlayerInput.DeadAction action) {
			pop = true;
		}
	}
}
