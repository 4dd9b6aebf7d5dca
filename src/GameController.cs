namespace game
{
    public static class GameController
    {
        public static int Current_level_number;
        public static bool isMapCheats;
        public static bool isGamePlayCheats;
        public static bool isCollectorMode = true;
        public static void setCursor(CURSOR_TYPE type) { throw new System.NotImplementedException(); }
    }
}
