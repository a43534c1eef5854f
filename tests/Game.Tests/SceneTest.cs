using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>
    /// Runs a scene of the example against the server stand-in, which is started once on the
    /// configured port and shared by all scene tests.
    /// </summary>
    public abstract class SceneTest : TestHost
    {
        private static GameServer.Server _server;
        protected readonly StringWriter output = new StringWriter();

        protected static GameServer.Server server
        {
            get { return _server ?? (_server = GameServer.Server.Start(GameServer.Server.ConfiguredPort())); }
        }

        /// <summary>
        /// Loads the scene with the shipped resources; each test signs in as a device of its own.
        /// </summary>
        protected void Load(string scene)
        {
            HeadlessPlayer.ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
            HeadlessPlayer.DeviceId = "test-" + Guid.NewGuid().ToString("N");
            HeadlessPlayer.Out = output;
            RedGift.AccessTokenHolder.accessToken = null;
            server.ToString();
            Scenes.BuildList.Register();
            HeadlessPlayer.LoadScene(scene);
        }

        protected void Run(params string[] commands)
        {
            foreach (var command in commands)
            {
                HeadlessPlayer.Execute(command);
            }
        }

        protected GameServer.User user
        {
            get { return server.UserByDevice(HeadlessPlayer.DeviceId); }
        }

        protected static GameObject Find(string path)
        {
            return HeadlessPlayer.Find(path);
        }

        protected static bool Shown(string path)
        {
            return Find(path).activeInHierarchy;
        }

        protected static string TextOf(string path)
        {
            return Find(path).GetComponent<Text>().text;
        }

        public override void Dispose()
        {
            HeadlessPlayer.Out = Console.Out;
            base.Dispose();
        }
    }
}
