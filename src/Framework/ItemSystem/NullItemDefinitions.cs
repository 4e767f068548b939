namespace Framework.ItemSystem
{
    public class NullItemDefinitions : ItemDefinitions
    {

    }
}
