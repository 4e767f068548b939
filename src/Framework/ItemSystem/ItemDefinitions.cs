namespace Framework.ItemSystem
{
    public class ItemDefinitions
    {

    }
}
