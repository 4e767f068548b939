namespace Framework
{
    /// <summary>
    /// A message between components. The sender is null unless one is given.
    /// </summary>
    public class CoreAction
    {
        private CoreBehaviour sender;

        public CoreAction() { }

        public CoreAction(CoreBehaviour sender)
        {
            this.sender = sender;
        }

        public CoreBehaviour GetSender()
        {
            return sender;
        }
    }
}
