namespace Framework.StatSystem
{
    /// <summary>
    /// What a modifier reads while a value is worked out: the running value and the base.
    /// </summary>
    public interface ModifiableVariable
    {
        float GetCurrentValue();

        float GetBaseValue();
    }
}
