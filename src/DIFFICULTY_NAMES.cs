namespace game
{
    /// <summary>
    /// The first is a new profile's difficulty.
    /// </summary>
    public enum DIFFICULTY_NAMES
    {
        NORMAL,
        EASY
    }
}
