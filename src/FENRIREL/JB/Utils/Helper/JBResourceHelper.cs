/*
 * Loads assets from Unity's Resources folders and memoizes them in one static dictionary keyed by
 * path, so each path hits Resources.Load at most once per session. LoadSprite and LoadResource
 * share that cache, so whichever call first loads a path decides the object that later calls for
 * that path receive. The instantiate and generic helpers all go through LoadResource.
 */
using UnityEngine;
using System.Collections.Generic;
using FENRIREL.JB.Models.Base;

namespace FENRIREL.JB.Utils.Helper
{
    public static class JBResourceHelper
    {
        private static Dictionary<string, Object> resourcesCache = new Dictionary<string, Object>();

        public static GameObject InstantiateGameObject(string path)
        {
            return Object.Instantiate<GameObject>(LoadResource<GameObject>(path));
        }

        public static GameObject InstantiateGameObject(string path, Vector3 position, Quaternion rotation)
        {
            // The "as GameObject" cast yields null when the loaded asset is not a GameObject.
            return Object.Instantiate(LoadResource(path), position, rotation) as GameObject;
        }

        public static T LoadResource<T>(string path) where T : Object
        {
            return LoadResource(path) as T;
        }

        public static Sprite LoadSprite(string path)
        {
            Object obj;
            if (resourcesCache.TryGetValue(path, out obj))
            {
                return obj as Sprite;
            }

            obj = Resources.Load<Sprite>(path);

            // A missing asset is logged and still cached as null, so later calls for the same path
            // return null without logging or retrying.
            if (obj == null)
            {
                MyDebug.LogError("Resource not found: " + path);
            }

            // Add cannot hit a duplicate key here because TryGetValue just reported the path
            // absent.
            resourcesCache.Add(path, obj);

            return obj as Sprite;
        }

        public static Object LoadResource(string path)
        {
            Object obj;
            if (resourcesCache.TryGetValue(path, out obj))
            {
                return obj;
            }

            obj = Resources.Load(path);

            if (obj == null)
            {
                MyDebug.LogError("Resource not found: " + path);
            }

            resourcesCache.Add(path, obj);

            return obj;
        }
    }
}
