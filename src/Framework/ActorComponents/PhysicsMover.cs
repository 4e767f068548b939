using UnityEngine;

namespace Framework.ActorComponents
{
    /// <summary>
    /// Steers the Rigidbody on its object. Each call changes its velocity toward the wanted one by
    /// at most force, so a force as large as the speed reaches it in one step. axes masks the world
    /// axes that may change: (1, 0, 1) keeps to the ground plane.
    /// </summary>
    [RequireComponent(typeof(Rigidbody))]
    public class PhysicsMover : CoreBehaviour
    {
        private Rigidbody body;

        protected override void CoreAwake()
        {
            body = GetComponent<Rigidbody>();
        }

        public void MoveToward(Vector3 target, float speed, float force)
        {
            MoveToward(target, speed, force, Vector3.one);
        }

        public void MoveToward(Vector3 target, float speed, float force, Vector3 axes)
        {
            ChangeVelocity(Vector3.Scale(target - transform.position, axes).normalized * speed, force, axes);
        }

        /// <summary>
        /// Turns toward target, closing turnSpeed × deltaTime of the remaining turn.
        /// </summary>
        public void TurnToward(Vector3 target, float turnSpeed, Vector3 axes)
        {
            Vector3 direction = Vector3.Scale(target - transform.position, axes);
            if (direction.magnitude > 0)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction, Vector3.up), turnSpeed * Time.deltaTime);
            }
        }

        public void Stop(float force, Vector3 axes)
        {
            ChangeVelocity(Vector3.zero, force, axes);
        }

        private void ChangeVelocity(Vector3 wanted, float force, Vector3 axes)
        {
            body.velocity += Vector3.ClampMagnitude(Vector3.Scale(wanted - body.velocity, axes), force);
        }
    }
}
