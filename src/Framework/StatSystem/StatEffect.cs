/*
 * Bundle of stat modifiers applied to an Attributes together, optionally for a limited time. Apply
 * adds them and starts the timer. Update, called from Attributes.CoreUpdate, advances the timer
 * and, once it completes, removes the same modifier instances from the remembered Attributes and
 * resets the timer for a later Apply.
 */
using Framework.Utility;
using System;
using UnityEngine;

namespace Framework.StatSystem
{
    [Serializable]
    public class StatEffect : StatEffectlike
    {
        public bool timerOn;
        private StatModifiers statModifiers;
        private UnityTimer effectTimer;
        private Attributes attributes;

        public StatEffect(StatModifiers statModifiers)
        {
            this.timerOn = false;
            this.statModifiers = statModifiers;
        }

        public StatEffect(StatModifiers statModifiers, float time)
                : this(statModifiers)
        {
            effectTimer = new UnityTimer(time, false);
        }

        /// <summary>
        /// Remaining seconds for a timed effect and 0 for an untimed one; current is 0 before Apply
        /// and again after expiry, which gives the full duration at those times.
        /// </summary>
        public float TimeRemaining()
        {
            if (effectTimer != null)
            {
                return effectTimer.GetEnd() - effectTimer.GetCurrent();
            }
            return 0;
        }

        public void Apply(Attributes attributes)
        {
            //Save attributes for later
            this.attributes = attributes;
            //Timer on if timed
            if (effectTimer != null)
            {
                timerOn = true;
            }
            //Apply modifiers
            for (int i = 0; i < statModifiers.Count; i += 1)
            {
                attributes.GetStat(statModifiers[i].id).AddModifier(statModifiers[i].modifier);
            }
        }

        /// <summary>
        /// Removes by reference from the given Attributes without touching the timer; a later
        /// removal at expiry finds nothing and leaves each modifier list unchanged.
        /// </summary>
        public void Remove(Attributes attributes)
        {
            //Remove modifiers
            for (int i = 0; i < statModifiers.Count; i += 1)
            {
                attributes.GetStat(statModifiers[i].id).RemoveModifier(statModifiers[i].modifier);
            }
        }

        public void Update()
        {
            //Advance timer if timer is on
            if (effectTimer != null && timerOn)
            {
                effectTimer.Advance();
                if (effectTimer.IsComplete())
                {
                    timerOn = false;
                    Remove();
                    effectTimer.Reset();
                }
            }
        }

        /// <summary>
        /// Uses the Attributes saved by Apply; Update only reaches this while timerOn is true, and
        /// only Apply sets it, so the field is set by then.
        /// </summary>
        private void Remove()
        {
            //Remove modifiers
            for (int i = 0; i < statModifiers.Count; i += 1)
            {
                attributes.GetStat(statModifiers[i].id).RemoveModifier(statModifiers[i].modifier);

            }
        }
    }
}
