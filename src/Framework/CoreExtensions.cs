using UnityEngine;

namespace Framework
{
    public static class CoreExtensions
    {
        /// <summary>
        /// Delivers the action to every CoreBehaviour on the object.
        /// </summary>
        public static void Interact(this GameObject gameObject, CoreAction action)
        {
            foreach (CoreBehaviour behaviour in gameObject.GetComponents<CoreBehaviour>())
            {
                behaviour.Receive(action);
            }
        }

        /// <summary>
        /// A descendant with the name at any depth, or null when there is none.
        /// </summary>
        public static Transform FindChildRecursively(this Transform transform, string name)
        {
            for (int i = 0; i < transform.childCount; i += 1)
            {
                Transform child = transform.GetChild(i);
                Transform found = child.name == name ? child : child.FindChildRecursively(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
