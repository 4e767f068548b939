/*
 * A projectile that steers toward target through its PhysicsMover, hurts whatever it hits on
 * another layer, and destroys itself after five seconds. With follow off it steers only on its
 * first physics step; with follow on it homes every step.
 */
using UnityEngine;
using Framework.ActorComponents;
using Framework;
using Framework.Utility;
using Project.Effects;

namespace Project {
	[RequireComponent(typeof(PhysicsMover))]
	public class BoltLogic : CoreBehaviour {

		public float speed = 10;
		public float force = 10;
		public float damageStrength = 0.2f;

		public bool follow;
		public GameObject target;

		private bool first = true;
		private PhysicsMover mover;

		private UnityTimer existanceTimer = new UnityTimer(5, false);
		
		protected override void CoreAwake ()
		{
			mover = GetComponent<PhysicsMover>();
		}

		protected override void CoreUpdate ()
		{
			existanceTimer.Advance();
			if(existanceTimer.IsComplete()) {
				Destroy(gameObject);
			}
		}

		protected void FixedUpdate () {
			// first ensures one steering call even when follow is false.
			if(follow || first) {
				MoveToward();
				first = false;
			}
		}

		
		protected void OnCollisionEnter(Collision collision) {
			// Hits on the bolt's own layer are ignored, and the bolt survives them.
			if(collision.collider.gameObject.layer != gameObject.layer) {
				// The damage carries zero force, so Health adds no knockback.
				collision.collider.gameObject.Interact(new Health.HurtAction(damageStrength, Vector3.zero));
				Transform particles = transform.FindChildRecursively("Particles");
				if(particles != null) { 
					// The particles are unparented so that destroying the bolt below doesn't take
					// them along, and they are given a DestroyTimer.
					particles.gameObject.AddComponent<DestroyTimer>();
					particles.SetParent(null);
				}
				Destroy(gameObject);
			}
		}

		private void MoveToward() {
			if(target != null) {
				mover.MoveToward(target.transform.position, speed, force);
				mover.TurnToward(target.transform.position, 50f, new Vector3(1,0,1));
			}
		}
	}
}
