using System.Collections.Generic;

namespace Framework.StatSystem
{
    public interface Statlike
    {
        void AddModifier(Modifierlike modifier);

        void RemoveModifier(Modifierlike modifier);

        List<Modifierlike> GetModifiers();

        float GetValue();
    }
}
