using System;
using System.Collections.Generic;

namespace Framework.InteractionSystem
{
    /// <summary>
    /// Keeps the global handlers by action type. An announcement calls each handler registered for
    /// its exact type, skipping those whose owner has been destroyed.
    /// </summary>
    public class ActionMediator
    {
        private Dictionary<Type, List<KeyValuePair<CoreBehaviour, Action<CoreAction>>>> handlers = new Dictionary<Type, List<KeyValuePair<CoreBehaviour, Action<CoreAction>>>>();

        public virtual void AddHandler<ActionType>(CoreBehaviour owner, Action<ActionType> handler)
                where ActionType : CoreAction
        {
            if (!handlers.ContainsKey(typeof(ActionType)))
            {
                handlers.Add(typeof(ActionType), new List<KeyValuePair<CoreBehaviour, Action<CoreAction>>>());
            }
            handlers[typeof(ActionType)].Add(new KeyValuePair<CoreBehaviour, Action<CoreAction>>(owner, action => handler((ActionType)action)));
        }

        public virtual void Announce(CoreAction action)
        {
            List<KeyValuePair<CoreBehaviour, Action<CoreAction>>> list;
            if (handlers.TryGetValue(action.GetType(), out list))
            {
                foreach (KeyValuePair<CoreBehaviour, Action<CoreAction>> handler in list.ToArray())
                {
                    if (handler.Key != null)
                    {
                        handler.Value(action);
                    }
                }
            }
        }
    }
}
