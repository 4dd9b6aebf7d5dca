namespace game
{
    public static class CProfileManager
    {
        public static DIFFICULTY_NAMES CurrentProfileDifficulty { get { throw new System.NotImplementedException(); } }
        public static int getProperty(string name) { throw new System.NotImplementedException(); }
        public static void setProperty(string name, int value) { throw new System.NotImplementedException(); }
        public static int getCommonProperty(string name) { throw new System.NotImplementedException(); }
        public static void setCommonProperty(string name, int value) { throw new System.NotImplementedException(); }
        public static void saveProfile() { throw new System.NotImplementedException(); }
        public static void SetString(string key, string value) { throw new System.NotImplementedException(); }
    }
}
