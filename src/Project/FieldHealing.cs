/*
 * Pulses every speed seconds. Each pulse heals and restores stamina to every collider in range
 * whose object is on the layer named healingLayer, playing the sound and attaching the effect once
 * for each such collider.
 */
using Framework;
using Framework.Utility;
using static Project.Actors.Player.Stamina;
using UnityEngine;

namespace Project
{
    public class FieldHealing : CoreBehaviour
    {
        public float healStrength;
        public float staminaStrength;
        public float range;
        public float speed;
        public string healingLayer;

        public AudioClip healingSound;
        public GameObject healingEffect;

        private UnityTimer timer;

        protected override void CoreAwake()
        {
            // The timer length is read once here, so later changes to speed do not alter the
            // period.
            timer = new UnityTimer(speed, false);
        }

        protected override void CoreUpdate()
        {
            timer.Advance();
            if (timer.IsComplete())
            {
                Collider[] colliders = Physics.OverlapSphere(this.transform.position, range);

                for (int i = 0; i < colliders.Length; i += 1)
                {
                    // NameToLayer returns -1 for an unknown layer name, which matches no object's
                    // layer, so nothing is healed.
                    if (colliders[i].gameObject.layer == LayerMask.NameToLayer(healingLayer))
                    {
                        colliders[i].gameObject.Interact(new Health.HealAction(healStrength));
                        colliders[i].gameObject.Interact(new RecoverStaminaAction(staminaStrength));

                        if (healingSound != null)
                        {
                            AudioSource.PlayClipAtPoint(healingSound, transform.position, 1.0f);
                        }

                        if (healingEffect != null)
                        {
                            // Parenting the effect to the healed object makes it move with that
                            // object.
                            GameObject effect = (GameObject)Instantiate(healingEffect, colliders[i].gameObject.transform.position, Quaternion.identity);
                            effect.transform.SetParent(colliders[i].gameObject.transform);
                        }
                    }
                }

                // Reset discards any time beyond the period, so each pulse waits a full period
                // from this frame.
                timer.Reset();
            }
        }
    }
}
