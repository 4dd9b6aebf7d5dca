namespace game
{
    /// <summary>
    /// Kind of unit a stage needs; E_TIME needs no unit, only time.
    /// </summary>
    public enum E_PEOPLE_TYPE
    {
        E_WORKER,
        E_TIME
    }
}
