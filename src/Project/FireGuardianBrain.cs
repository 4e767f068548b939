/*
 * Ally that chases the nearest Evil-tagged object. Each frame it picks the closest one, and in
 * FixedUpdate it sends move and turn actions toward it and sets its x scale by the sign of its x
 * velocity. On touching an Evil object it spawns an explosion and destroys itself, detaching its
 * Particles child. With no Evil objects left, it hurts itself every frame.
 */
using System;
using UnityEngine;
using Framework;

namespace Project
{
    public class FireGuardianBrain : CoreBehaviour
    {

        public GameObject target;
        public GameObject explosion;
        private Rigidbody rigidbody;
        private Vector3 startScale;

        protected override void CoreStart()
        {
            rigidbody = GetComponent<Rigidbody>();
            startScale = transform.localScale;
        }

        protected override void CoreUpdate()
        {
            //Find the nearest target
            GameObject[] targets = GameObject.FindGameObjectsWithTag("Evil");
            GameObject close = null;
            float closeDistance = float.MaxValue;

            foreach (GameObject candidate in targets)
            {
                float distance = Vector3.Distance(transform.position, candidate.transform.position);
                if (distance < closeDistance)
                {
                    closeDistance = distance;
                    close = candidate;
                }
            }

            // The public target field is overwritten every frame, so a value set from outside
            // lasts at most until the next update.
            target = close;

            if (targets.Length == 0)
            {
                // Deals damage of 1 per frame while no Evil object exists.
                Interact(new Project.Health.HurtAction(1, Vector3.zero));
            }
        }

        protected void FixedUpdate()
        {
            if (target != null)
            {
                Interact(new Actors.AbstractLegs.MoveAction(target.transform.position));
                Interact(new Actors.AbstractLegs.TurnAction(target.transform.position));

                Vector3 velocity = rigidbody.velocity;
                // A zero x velocity takes the else branch and gives the negated start width.
                if (velocity.x > 0)
                {
                    {                        
                        transform.localScale = new Vector3(startScale.x, transform.localScale.y, transform.localScale.z);
                    }
                }
                else
                {
                    {                        
                        transform.localScale = new Vector3(-startScale.x, transform.localScale.y, transform.localScale.z);
                    }
                }
            }
            else
            {
                // A stop action is sent on every physics step while there is no target.
                Interact(new Actors.AbstractLegs.StopAction());
            }
        }

        protected void OnCollisionEnter(Collision collision)
        {
            if (collision.collider.gameObject.tag == "Evil")
            {
                UnityEngine.Object.Instantiate(explosion, transform.position, new Quaternion());
                UnityEngine.Object.Destroy(gameObject);
            }
        }

        /// <summary>
        /// Detaching the child keeps the particle system from being destroyed with this object, and
        /// turning loop off lets it stop on its own; the call throws if there is no Particles
        /// child.
        /// </summary>
        protected void OnDestroy()
        {
            Transform child = transform.FindChildRecursively("Particles");
            ParticleSystem particleSystem = child.GetComponent<ParticleSystem>();
            particleSystem.loop = false;
            child.SetParent(null);
        }
    }
}
