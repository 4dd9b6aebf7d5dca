namespace game
{
    /// <summary>
    /// Kind of upgradable building; the level config caps the upgrades of each kind.
    /// </summary>
    public enum E_UPGRADE_TYPE
    {
        E_HOUSE,
        E_REFINERY,
        E_WORKSHOP,
        E_RESOURCES
    }
}
