namespace Framework.StatSystem
{
    public interface Modifierlike
    {
        float GetStrength();

        /// <summary>
        /// Returns the new running value of stat.
        /// </summary>
        float Apply(ModifiableVariable stat);
    }
}
