namespace Scenes
{
    public static class LotteryScene
    {
        public static void Build()
        {
        }
    }
}
