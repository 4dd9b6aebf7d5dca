namespace Example
{
    public static class LevelScene
    {
        public static void Build()
        {
        }
    }
}
