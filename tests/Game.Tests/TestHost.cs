/*
 * Gives every test a reset HeadlessPlayer, a fresh temp resources folder with a Config subfolder,
 * and a cleared Zalrevik.Env singleton with no active profiles. Dispose resets the player again
 * and deletes the folder. Test parallelisation is disabled assembly-wide because these are static,
 * shared states.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine.Headless;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// A fresh headless player for each test, with its own resources folder and no saved prefs.
    /// </summary>
    public abstract class TestHost : IDisposable
    {
        protected readonly string resources = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected TestHost()
        {
            HeadlessPlayer.Reset();
            Directory.CreateDirectory(Path.Combine(resources, "Config"));
            HeadlessPlayer.ResourcesFolder = resources;
            // Nulls the private static instance so the next Env access rereads configuration from
            // this test's folder.
            typeof(Zalrevik.Env).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Zalrevik.Env.activeProfiles = new string[0];
        }

        protected void WriteResource(string path, string json)
        {
            // Callers pass the path without an extension; ".json" is appended under the resources
            // folder.
            File.WriteAllText(Path.Combine(resources, path + ".json"), json);
        }

        public virtual void Dispose()
        {
            HeadlessPlayer.Reset();
            Directory.Delete(resources, true);
        }
    }
}
