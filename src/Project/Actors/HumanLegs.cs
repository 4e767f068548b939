/*
 * Implements the four AbstractLegs actions by forwarding each one to the inherited mover. Move and
 * Dash differ only in which speed Stat and force they pass, and every mover call gets the same (1,
 * 0, 1) vector, whose y component is zero.
 */
using UnityEngine;
using Framework.StatSystem;

namespace Project.Actors {
	public class HumanLegs : AbstractLegs {

		public Stat moveSpeed = new Stat(1);
		public float moveForce = 1;
		public float stopForce = 1;
		public float turnSpeed = 1;

		public Stat dashSpeed = new Stat(1);
		public float dashForce = 10;

		
		protected override void CoreAwake ()
		{
			base.CoreAwake();
		}

		protected override void CoreUpdate ()
		{
			base.CoreUpdate();
		}

		protected override void Move (MoveAction action)
		{
			// Forces are scaled by ten before they reach the mover, so the default moveForce of 1
			// arrives as 10; Dash and Stop scale their force the same way.
			mover.MoveToward(action.target, moveSpeed, moveForce * 10f, new Vector3(1f, 0, 1f));
		}
		
		protected override void Dash (DashAction action)
		{
			mover.MoveToward(action.target, dashSpeed, dashForce * 10f, new Vector3(1f, 0, 1f));
		}
		
		protected override void Turn (TurnAction action)
		{
			mover.TurnToward(action.target, turnSpeed, new Vector3(1f, 0, 1f));
		}
		
		protected override void Stop (StopAction action)
		{
			mover.Stop(stopForce * 10f, new Vector3(1f, 0, 1f));
		}
	}
}
