/*
 * Pairs of stat id and modifier that a StatEffect applies; the list allows duplicates, and the
 * extra Add overload builds the StatModifier pair.
 */
using System.Collections.Generic;

namespace Framework.StatSystem
{
    public class StatModifier
    {
        public StatType.Id id;
        public Modifierlike modifier;

        public StatModifier(StatType.Id id, Modifierlike modifier)
        {
            this.id = id;
            this.modifier = modifier;
        }
    }

    public class StatModifiers : List<StatModifier>
    {

        public void Add(StatType.Id id, Modifierlike modifier)
        {
            Add(new StatModifier(id, modifier));
        }
    }
}
