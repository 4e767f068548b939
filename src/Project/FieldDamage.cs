/*
 * Damages every collider within range on another layer each frame and pushes it away from the
 * field's centre.
 */
using Framework;
using Framework.Utility;
using UnityEngine;

namespace Project
{
    public class FieldDamage : CoreBehaviour
    {

        public float damageStrength;
        public float range;

        protected override void CoreUpdate()
        {
            Collider[] colliders = Physics.OverlapSphere(this.transform.position, range);
            for(int i = 0; i < colliders.Length; i += 1)
            {
                if(colliders[i].gameObject.layer != this.gameObject.layer)
                {
                    // The push is the unit direction times damageStrength times 1000, so a
                    // strength of 0.1 gives a push of length 100; a collider exactly at the centre
                    // gets a zero vector.
                    Vector3 direction = (colliders[i].gameObject.transform.position - this.transform.position).normalized;
                    colliders[i].gameObject.Interact(new Health.HurtAction(damageStrength, direction*damageStrength*1000));
                }
            }
        }
    }
}
