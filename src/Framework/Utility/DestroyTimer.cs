namespace Framework.Utility
{
    /// <summary>
    /// Destroys its object once time has run.
    /// </summary>
    public class DestroyTimer : CoreBehaviour
    {
        public float time = 2;

        private UnityTimer timer;

        protected override void CoreAwake()
        {
            timer = new UnityTimer(time, false);
        }

        protected override void CoreUpdate()
        {
            timer.Advance();
            if (timer.IsComplete())
            {
                Destroy(gameObject);
            }
        }
    }
}
