// A plain stand-in of the Unity engine, written from its callers here: one loaded scene, its
// objects, and the scenes that a build holds, registered by build index.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The objects of the loaded scene and their clones; prefabs are left out.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        private static readonly Dictionary<int, Action> builds = new Dictionary<int, Action>();
        private static int active;

        /// <summary>Registers what builds the scene of a build index, in place of a scene file.</summary>
        public static void Register(int buildIndex, Action build) => builds[buildIndex] = build;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int buildIndex)
        {
            foreach (var obj in objects.Where(o => !kept.Contains(o)).ToArray()) Object.Destroy(obj);
            active = buildIndex;
            int first = objects.Count;
            builds[buildIndex]();
            var built = objects.Skip(first).ToArray();
            foreach (var obj in built) obj.SendMessage("Awake");
            foreach (var obj in built) obj.SendMessage("Start");
        }
    }
}
