namespace Scenes
{
    public static class RedGiftScene
    {
        public static void Build()
        {
        }
    }
}
