namespace Scenes
{
    public static class ArenaScene
    {
        public static void Build()
        {
        }
    }
}
