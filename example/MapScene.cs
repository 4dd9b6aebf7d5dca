namespace Example
{
    public static class MapScene
    {
        public static void Build()
        {
        }
    }
}
