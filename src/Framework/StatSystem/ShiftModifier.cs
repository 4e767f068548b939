/*
 * Modifier that adds a fixed amount to the running value; GetStrength returns that amount, which
 * Stat.RemoveModifier<ShiftModifier> compares against.
 */
using UnityEngine;

namespace Framework.StatSystem
{
    public class ShiftModifier : Modifierlike
    {
        private float ammount;

        public ShiftModifier(float ammount)
        {
            this.ammount = ammount;
        }

        public float GetStrength()
        {
            return ammount;
        }

        public float Apply(ModifiableVariable stat)
        {
            return stat.GetCurrentValue() + ammount;
        }
    }
}
