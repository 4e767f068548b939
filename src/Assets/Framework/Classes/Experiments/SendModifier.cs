using Framework;
using Framework.StatSystem;

namespace Assets.Framework.Classes.Experiments
{
    /// <summary>
    /// Asks an Attributes to add the modifier to its stat with the id.
    /// </summary>
    public class SendModifier : CoreAction
    {
        private StatType.Id statId;
        private Modifierlike modifier;

        public SendModifier(StatType.Id statId, Modifierlike modifier)
        {
            this.statId = statId;
            this.modifier = modifier;
        }

        public StatType.Id GetStatId()
        {
            return statId;
        }

        public Modifierlike GetModifier()
        {
            return modifier;
        }
    }
}
