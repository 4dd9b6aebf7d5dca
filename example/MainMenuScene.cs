namespace Example
{
    public static class MainMenuScene
    {
        public static void Build()
        {
        }
    }
}
