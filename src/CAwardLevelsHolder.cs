namespace game
{
    public class CAwardLevelsHolder
    {
        public static CAwardLevelsHolder Instance = new CAwardLevelsHolder();
        public int[] getLevelsByShortName(string shortName) { throw new System.NotImplementedException(); }
    }
}
