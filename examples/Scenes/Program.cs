using System;
using System.IO;
using UnityEngine.Headless;

namespace Scenes
{
    /// <summary>
    /// Runs a scene headless: `dotnet run --project examples/Scenes -- [preload|redgift|arena|lottery]`,
    /// then reads the player's commands from standard input.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            HeadlessPlayer.ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
            HeadlessPlayer.PrefsFile = Path.Combine(AppContext.BaseDirectory, "playerprefs.json");
            BuildList.Register();
            HeadlessPlayer.LoadScene(args.Length > 0 ? args[0] : "preload");
            HeadlessPlayer.Run(Console.In);
        }
    }

    /// <summary>
    /// The build list: 0 preload, 1 redgift, 2 arena, 3 lottery.
    /// </summary>
    public static class BuildList
    {
        public static void Register()
        {
            HeadlessPlayer.AddScene(0, "preload", PreloadScene.Build);
            HeadlessPlayer.AddScene(1, "redgift", RedGiftScene.Build);
            HeadlessPlayer.AddScene(2, "arena", ArenaScene.Build);
            HeadlessPlayer.AddScene(3, "lottery", LotteryScene.Build);
        }
    }
}
