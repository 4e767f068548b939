/*
 * Deals contact damage: on every physics step of an ongoing collision with an object on a
 * different layer, it sends that object a HurtAction with no knockback.
 */
using Framework;
using UnityEngine;

public class Damager : CoreBehaviour
{

    public float damageStrength = 0.1f;

    protected override void CoreAwake()
    {

    }

    protected override void CoreUpdate()
    {

    }

    protected void OnCollisionStay(Collision collision)
    {
        if (collision.collider.gameObject.layer != gameObject.layer)
        {
            collision.collider.gameObject.Interact(new Project.Health.HurtAction(damageStrength, Vector3.zero));
        }
    }
}
