/*
 * Action that carries its sender, read back as Attributes; GetAttributes throws
 * InvalidCastException when the sender is any other component type.
 */
using Framework;

namespace Framework.StatSystem
{
    public class ExposeAttributes : CoreAction
    {

        public ExposeAttributes(CoreBehaviour sender)
            : base(sender)
        { }

        public Attributes GetAttributes()
        {
            return (Attributes)GetSender();
        }
    }
}
