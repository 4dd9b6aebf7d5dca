namespace game
{
    public static class TextReplaceController
    {
        public static string GetText(string key) { throw new System.NotImplementedException(); }
        public static string GetTextByKey(string key) { throw new System.NotImplementedException(); }
        public static string GetTextWithParameter(string key, string parameter) { throw new System.NotImplementedException(); }
        public static string GetLevelName(int levelNumber) { throw new System.NotImplementedException(); }
    }
}
