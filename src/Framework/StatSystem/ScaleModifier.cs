/*
 * Modifier that adds baseValue times (factor minus 1) to the running value: with base 5, running 7
 * and factor 2, the result is 7 + 10 - 5 = 12.
 */
using UnityEngine;

namespace Framework.StatSystem
{
    public class ScaleModifier : Modifierlike
    {
        public float factor;

        public ScaleModifier(float factor)
        {
            this.factor = factor;
        }

        public float GetStrength()
        {
            return factor;
        }

        public float Apply(ModifiableVariable stat)
        {
            return stat.GetCurrentValue() + (stat.GetBaseValue() * factor - stat.GetBaseValue());
        }
    }
}
