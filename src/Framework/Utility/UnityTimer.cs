/*
 * Count-up timer that the caller advances once per frame; completion latches when elapsed time
 * reaches end and stays set until Reset or SetComplete clears it.
 */
using System;
using UnityEngine;

namespace Framework.Utility
{

    [Serializable]
    public class UnityTimer
    {
        public string time;
        private float end;


        private float current;
        private bool complete;

        /// <summary>
        /// startComplete makes IsComplete true before any Advance, so the first check fires at
        /// once.
        /// </summary>
        public UnityTimer(float end, bool startComplete)
        {
            this.end = end;
            if (startComplete)
            {
                complete = true;
                current = end;
            }
            else
            {
                complete = false;
                current = 0;
            }
        }

        public void SetEnd(float end)
        {
            this.end = end;
        }

        public void SetComplete(bool complete)
        {
            this.complete = complete;
        }

        /// <summary>
        /// Adds the smoothed frame time: with end 2 and 0.5 per frame, the fourth call reaches 2
        /// and completes. An end of 0 completes on the first call.
        /// </summary>
        public void Advance()
        {
            current += Time.smoothDeltaTime;
            time = current + "/" + end;
            if (current >= end)
            {
                complete = true;
            }
        }

        public bool IsComplete()
        {
            return complete;
        }

        public float GetCurrent()
        {
            return current;
        }

        public float GetEnd()
        {
            return end;
        }

        public void Reset()
        {
            complete = false;
            current = 0;
        }
    }
}
