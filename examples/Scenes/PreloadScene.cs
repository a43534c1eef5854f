using UnityEngine;

namespace Scenes
{
    /// <summary>
    /// The preload scene: PreloadRoot loads build index 1.
    /// </summary>
    public static class PreloadScene
    {
        public static void Build()
        {
            new GameObject("PreloadRoot").AddComponent<PreloadRoot>();
        }
    }
}
