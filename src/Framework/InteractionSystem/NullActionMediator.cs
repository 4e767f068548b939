using System;

namespace Framework.InteractionSystem
{
    /// <summary>
    /// Handed out while no ServiceProvider has provided a mediator: it keeps and calls nothing.
    /// </summary>
    public class NullActionMediator : ActionMediator
    {
        public override void AddHandler<ActionType>(CoreBehaviour owner, Action<ActionType> handler) { }

        public override void Announce(CoreAction action) { }
    }
}
