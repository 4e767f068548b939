/*
 * Holds an actor's health, which changes through HurtAction and HealAction. A hit applies damage
 * only once the cooldown timer has finished and the actor isn't invincible. CoreUpdate clamps
 * health, detects death, drips blood below a third of max and counts down invincibility. Reaching
 * zero sends DeadAction once and swaps in the corpse prefab if one is set. Healing a dead actor at
 * zero sends RevivedAction and grants timed invincibility.
 */
using UnityEngine;
using Framework;
using Framework.StatSystem;
using Framework.Utility;

namespace Project {
	public class Health : CoreBehaviour
	{
		public GameObject corpse;
		public Stat maxHealth = new Stat(1);
		public Rigidbody rigidbody;
		public GameObject blood;
		public ScreenDamageEffect damageEffectObject;
		public float health = 1;
		public float damageTime = 1f;
		public AudioClip hurtSound;
		public float hurtSoundVolume;

		private UnityTimer damageTimer;
		private UnityTimer invincibleTimer;
		public bool invincible;
		private UnityTimer bleedTimer; 
		private bool dead;
	
		public class HurtAction : CoreAction {
			public float damage;
			public Vector3 force;

			public HurtAction(float damage, Vector3 force) {
				this.damage = damage;
				this.force = force;
			}

		}

		public class HealAction : CoreAction {
			public float heal;

			public HealAction(float heal) {
				this.heal = heal;
			}
		}

		public class DeadAction : CoreAction {

		}

		public class RevivedAction : CoreAction {
			
		}

		protected override void CoreAwake ()
		{
			AddActionHandler<HurtAction>(Hurt);
			AddActionHandler<HealAction>(Heal);
			damageTimer = new UnityTimer(damageTime, true);
			// Invincibility after a revive lasts 5.
			invincibleTimer = new UnityTimer(5, false);
			health = maxHealth;
			bleedTimer = new UnityTimer(3, true);
		}

		protected override void CoreUpdate()
		{
			if(invincible) {
				invincibleTimer.Advance();
				if(invincibleTimer.IsComplete()) {
					invincible = false;
					invincibleTimer.Reset();
				}
			}
			// dead ensures DeadAction is sent only once per death.
			if(health <= 0 && !dead) {
				Interact(new DeadAction());
				if(corpse != null) {
					GameObject instance = Instantiate(corpse, transform.position, transform.rotation) as GameObject;
					instance.transform.localScale = transform.localScale;
					// Without a corpse the object stays and can still be revived by Heal.
					Destroy(gameObject);
				}
				dead = true;
			}
			// The clamp runs after the death check, so overshooting below zero still counts as a
			// death.
			health = Mathf.Clamp(health, 0, maxHealth);
			if(!damageTimer.IsComplete()) {
				damageTimer.Advance();
			}
			if(health <= (float)maxHealth/3.0f && blood != null) {
				bleedTimer.Advance();
				if(bleedTimer.IsComplete()) {
					Instantiate(blood, transform.position - Vector3.up * 0.3f, Quaternion.AngleAxis(Random.Range(0f,360f), Vector3.up));
					// The next drip interval grows with health. At 0.2 it falls between 0.45 and
					// 1.7, so lower health bleeds more often.
					bleedTimer = new UnityTimer(Random.Range(0.25f+health, 0.5f+ health*6), false);
				}
			}

		}

		private void Hurt(HurtAction action) {
			if(damageTimer.IsComplete() && !invincible) {
				// Health may drop below zero here; CoreUpdate clamps it.
				health -= action.damage;

				if(hurtSound != null) {
					AudioSource.PlayClipAtPoint(hurtSound, transform.position, hurtSoundVolume);
				}
				damageTimer.Reset();
			}
			// Knockback still applies when the damage is blocked by the cooldown or invincibility.
			if(rigidbody != null) {
				rigidbody.AddForce(action.force);
			}
			UpdateDamageEffect();
		}
		
		private void Heal(HealAction action)
		{
			// A revive needs exactly zero, the value the clamp leaves after a death.
			if(health == 0 && dead) {
				Interact(new RevivedAction());
				invincible = true;
				dead = false;	
			}
			health += action.heal;
			UpdateDamageEffect();
		}

		private void UpdateDamageEffect()
		{
			if(damageEffectObject != null) {
				if(health <= (float)maxHealth/3.0f) {
					// The effect grows as health falls below a third: with max 1 and health 0.1,
					// factor is about 0.233.
					damageEffectObject.factor = ((float)maxHealth/3.0f) - health;
					damageEffectObject.Update();
				} else {
					damageEffectObject.factor = 0;
				}
			}

		}
	}
}
