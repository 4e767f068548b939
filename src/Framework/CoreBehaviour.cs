using Framework.InteractionSystem;
using Framework.Sharing;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// The base of the game's components. The engine's Awake, Start and Update call CoreAwake,
    /// CoreStart and CoreUpdate. An action reaches the handlers registered for its exact type.
    /// </summary>
    public class CoreBehaviour : MonoBehaviour
    {
        private Dictionary<Type, List<Action<CoreAction>>> handlers = new Dictionary<Type, List<Action<CoreAction>>>();

        protected void Awake()
        {
            CoreAwake();
        }

        protected void Start()
        {
            CoreStart();
        }

        protected void Update()
        {
            CoreUpdate();
        }

        protected virtual void CoreAwake() { }

        protected virtual void CoreStart() { }

        protected virtual void CoreUpdate() { }

        public void AddActionHandler<ActionType>(Action<ActionType> handler)
                where ActionType : CoreAction
        {
            if (!handlers.ContainsKey(typeof(ActionType)))
            {
                handlers.Add(typeof(ActionType), new List<Action<CoreAction>>());
            }
            handlers[typeof(ActionType)].Add(action => handler((ActionType)action));
        }

        /// <summary>
        /// Delivers the action to every CoreBehaviour on this component's GameObject, this one
        /// included.
        /// </summary>
        public void Interact(CoreAction action)
        {
            gameObject.Interact(action);
        }

        public void SelfInteract(CoreAction action)
        {
            gameObject.Interact(action);
        }

        /// <summary>
        /// Hands the action to the global ActionMediator, which reaches the global handlers.
        /// </summary>
        public void Announce(CoreAction action)
        {
            ServiceLocator<ActionMediator, NullActionMediator>.Get().Announce(action);
        }

        public void AddGlobalActionHandler<ActionType>(CoreBehaviour owner, Action<ActionType> handler)
                where ActionType : CoreAction
        {
            ServiceLocator<ActionMediator, NullActionMediator>.Get().AddHandler(owner, handler);
        }

        internal void Receive(CoreAction action)
        {
            List<Action<CoreAction>> list;
            if (handlers.TryGetValue(action.GetType(), out list))
            {
                foreach (Action<CoreAction> handler in list.ToArray())
                {
                    handler(action);
                }
            }
        }
    }
}
