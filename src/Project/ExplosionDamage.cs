/*
 * One-shot blast: on start it hurts every collider within range that sits on a different layer,
 * with no knockback, then announces a camera shake. An object with several colliders in range gets
 * one HurtAction per collider.
 */
using Framework;
using Framework.Utility;
using Project.Effects;
using UnityEngine;

namespace Project
{
    public class ExplosionDamage : CoreBehaviour
    {

        public float damageStrength;
        public float range;

        protected override void CoreStart()
        {
            Collider[] colliders = Physics.OverlapSphere(this.transform.position, range);
            for (int i = 0; i < colliders.Length; i += 1)
            {
                if (colliders[i].gameObject.layer != this.gameObject.layer)
                {
                    colliders[i].gameObject.Interact(new Health.HurtAction(damageStrength, Vector3.zero));
                }
            }
            Announce(new CameraShake.ShakeAction(0.25f, 0.5f, 5));
        }
    }
}
