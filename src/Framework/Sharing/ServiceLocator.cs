/*
 * Holds one static service instance for each pair of type arguments and hands it out, falling back
 * to a do-nothing implementation when none was provided. ServiceProvider supplies the action
 * mediator and the item definitions in its Awake.
 */
using System;
using UnityEngine;

namespace Framework.Sharing
{
    public class ServiceLocator<ServiceType, NullServiceType>
            where NullServiceType : ServiceType, new()
    {

        protected static ServiceType service;

        /// <summary>
        /// Without a provided service, this logs a warning and stores a new NullServiceType, so
        /// later calls return that same object until Provide replaces it; callers that already
        /// received it keep it.
        /// </summary>
        public static ServiceType Get()
        {
            if (service != null)
            {
                return service;
            }
            Debug.LogWarning("No service provider in scene");
            service = new NullServiceType();
            return service;
        }

        public static void Provide(ServiceType service)
        {
            ServiceLocator<ServiceType, NullServiceType>.service = service;
        }
    }

    public class ServiceNotInstantiatedException : Exception
    {
        public ServiceNotInstantiatedException(string str)
                : base(str) { }
    }

    public class ServiceProvider : MonoBehaviour
    {

        protected void Awake()
        {
            ServiceLocator<Framework.InteractionSystem.ActionMediator, Framework.InteractionSystem.NullActionMediator>.Provide(new Framework.InteractionSystem.ActionMediator());
            ServiceLocator<Framework.ItemSystem.ItemDefinitions, Framework.ItemSystem.NullItemDefinitions>.Provide(new Framework.ItemSystem.ItemDefinitions());
        }
    }
}
