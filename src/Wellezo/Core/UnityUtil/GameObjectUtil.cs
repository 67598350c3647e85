/*
 * Walks a Unity transform hierarchy depth-first, parent before children, either running an action
 * on each game object or gathering components of one type from a transform and every descendant.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Wellezo.Core.UnityUtil
{
    public static class GameObjectUtil
    {
        public static void RecurseGameObjects(GameObject gameObject, Action<GameObject> action)
        {
            action(gameObject);
            // Enumerating a Transform yields only its direct children; the recursion reaches
            // deeper levels.
            foreach (Transform child in gameObject.transform)
            {
                RecurseGameObjects(child.gameObject, action);
            }
        }

        /// <summary>
        /// Appends to the list without clearing it, so it must be non-null and may already hold
        /// items.
        /// </summary>
        public static void GetComponentsInChildren<T>(Transform transform, ref List<T> result) where T : Component
        {
            var components = transform.gameObject.GetComponents<T>();
            if (components != null)
            {
                foreach (var component in components)
                {
                    result.Add(component);
                }
            }

            foreach (Transform childTransform in transform)
            {
                GetComponentsInChildren(childTransform, ref result);
            }
        }

    }
}
