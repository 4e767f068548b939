/*
 * Every physics step it chases the object named Player, keeping the last target if none is found,
 * by sending MoveAction to its own legs. It heals whatever it touches by healStrength and then
 * destroys itself.
 */
using UnityEngine;
using Framework;
using Project.Actors;

namespace Project {
	public class ReviverSpiritBrain : CoreBehaviour {

		public Vector3 target;
		public float healStrength = 1;
		
		protected override void CoreStart ()
		{
			
		}

		protected void FixedUpdate () {
			GameObject player = GameObject.Find("Player");
			if(player != null) {
				target = player.transform.position;
			}
			Interact(new AbstractLegs.MoveAction(target)); 
		}

		protected void OnCollisionEnter(Collision collision) {
			collision.collider.gameObject.Interact(new Health.HealAction(healStrength));
			
			Destroy(gameObject);
		}

		protected void OnDestroy() {
			Debug.Log("Reviver being destroyed...");
			// The Particles child is unparented and its looping is turned off, so its effect can
			// finish after the spirit is gone.
			Transform particles = transform.FindChildRecursively("Particles");
			ParticleSystem particle = particles.GetComponent<ParticleSystem>();
			particle.loop = false;
			particles.SetParent(null);
			
		}
	}
}
