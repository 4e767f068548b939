using Framework;
using Framework.StatSystem;

namespace Assets.Framework.Classes.Experiments
{
    /// <summary>
    /// Asks an Attributes to add the effect and apply it.
    /// </summary>
    public class ApplyStatEffect : CoreAction
    {
        private StatEffect statEffect;

        public ApplyStatEffect(StatEffect statEffect)
        {
            this.statEffect = statEffect;
        }

        public StatEffect GetStatEffect()
        {
            return statEffect;
        }
    }
}
