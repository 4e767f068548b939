using UnityEngine;

namespace Framework.Utility
{
    /// <summary>
    /// Once time has run, replaces its object with an instance of prefab at the same place.
    /// </summary>
    public class TimedTransformation : CoreBehaviour
    {
        public float time = 1;
        public GameObject prefab;

        private UnityTimer timer;

        protected override void CoreAwake()
        {
            Reset();
        }

        protected override void CoreUpdate()
        {
            if (!timer.IsComplete())
            {
                timer.Advance();
                if (timer.IsComplete())
                {
                    Instantiate(prefab, transform.position, transform.rotation);
                    Destroy(gameObject);
                }
            }
        }

        /// <summary>
        /// Starts the count again with the current time.
        /// </summary>
        public void Reset()
        {
            timer = new UnityTimer(time, false);
        }
    }
}
