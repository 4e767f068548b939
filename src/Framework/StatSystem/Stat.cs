/*
 * Numeric stat whose value is recomputed on each GetValue by folding modifiers over the base
 * value: first the modifiers gathered from an optional superstat, then its own, each in insertion
 * order. currentValue serves as the running total that modifiers read while folding, so afterwards
 * it also holds the last computed result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework.StatSystem
{

    [Serializable]
    public class Stat : ModifiableVariable, Statlike
    {

        private string name;
        public float baseValue;
        private float currentValue;
        private List<Modifierlike> modifiers;
        private Statlike superstat;

        public Stat(float value)
        {
            this.baseValue = value;
            modifiers = new List<Modifierlike>();
        }

        public Stat(string name, float value)
                : this(value)
        {
            this.name = name;
        }

        public string GetName()
        {
            return name;
        }

        public void SetSuperstat(Statlike superstat)
        {
            if (superstat == this)
            {
                throw new ArgumentException("Superstat is the same as stat it was passed into, will cause an infinite loop!");
            }
            this.superstat = superstat;
        }

        public void AddModifier(Modifierlike modifier)
        {
            modifiers.Add(modifier);
        }

        public void RemoveModifier(Modifierlike modifier)
        {
            modifiers.Remove(modifier);
        }

        /// <summary>
        /// Matches the exact runtime type, not subclasses, together with an equal strength, and
        /// removes at most the first match.
        /// </summary>
        public void RemoveModifier<ModifierType>(float strength)
                where ModifierType : Modifierlike
        {
            for (int i = 0; i < modifiers.Count; i += 1)
            {
                if (modifiers[i].GetType() == typeof(ModifierType) && modifiers[i].GetStrength() == strength)
                {
                    modifiers.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Includes the superstat's own GetModifiers result, so a chain of superstats contributes
        /// recursively, ahead of this stat's modifiers.
        /// </summary>
        public List<Modifierlike> GetModifiers()
        {
            List<Modifierlike> all = new List<Modifierlike>();
            if (superstat != null)
            {
                all.AddRange(superstat.GetModifiers());
            }
            all.AddRange(modifiers);
            return all;
        }

        public float GetBaseValue()
        {
            return baseValue;
        }

        /// <summary>
        /// Result of the last GetValue, or 0 before any call; modifiers read it mid-fold as the
        /// running value.
        /// </summary>
        public float GetCurrentValue()
        {
            return this.currentValue;
        }

        /// <summary>
        /// Example: base 10 with own modifiers Shift 2 then Scale 1.5 goes 10 -&gt; 12 -&gt; 12 +
        /// (15 - 10) = 17. The superstat's base value is not used here, only its modifiers.
        /// </summary>
        public float GetValue()
        {
            currentValue = baseValue;
            if (superstat != null)
            {
                for (int i = 0; i < superstat.GetModifiers().Count; i += 1)
                {
                    currentValue = superstat.GetModifiers()[i].Apply(this);
                }
            }
            for (int i = 0; i < modifiers.Count; i += 1)
            {
                currentValue = modifiers[i].Apply(this);
            }
            return currentValue;
        }

        public static implicit operator float(Stat self)
        {
            return self.GetValue();
        }

        /// <summary>
        /// The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
        /// </summary>
        public static implicit operator int(Stat self)
        {
            return (int)self.GetValue();
        }
    }
}
