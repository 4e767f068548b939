/*
 * Stat with a fixed value that ignores every modifier and superstat call. All three value getters
 * return the number given to the constructor, or 1 by default, which matches the default of
 * Attributes.GetStat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework.StatSystem
{

    [Obsolete("Not currently required")]
    public class NullStat : ModifiableVariable, Statlike
    {

        private float value;

        public NullStat()
        {
            value = 1;
        }

        public NullStat(float value)
        {
            this.value = value;
        }

        public string GetName()
        {
            return "Null";
        }

        public void SetSuperstat(Statlike superstat)
        {
            //Cannot be done.
        }

        public void AddModifier(Modifierlike modifier)
        {
            //Cannot be done.
        }

        public void RemoveModifier(Modifierlike modifier)
        {
            //Cannot be done.
        }

        public void RemoveModifier<ModifierType>(float strength)
                where ModifierType : Modifierlike
        {
            //Cannot be done.
        }

        /// <summary>
        /// Returns a new empty list on each call, so a Stat that uses this as its superstat gains
        /// no modifiers from it.
        /// </summary>
        public List<Modifierlike> GetModifiers()
        {
            return new List<Modifierlike>();
        }

        public float GetValue()
        {
            return value;
        }

        public float GetCurrentValue()
        {
            return value;
        }

        public float GetBaseValue()
        {
            return value;
        }

        /// <summary>
        /// Converts through GetValue; a null NullStat throws NullReferenceException.
        /// </summary>
        public static implicit operator float(NullStat self)
        {
            return self.GetValue();
        }
    }
}
