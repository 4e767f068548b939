namespace Framework.StatSystem
{
    public interface StatEffectlike
    {
        void Apply(Attributes attributes);

        void Remove(Attributes attributes);

        void Update();
    }
}
