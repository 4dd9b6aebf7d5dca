namespace game
{
    /// <summary>
    /// Object that offers its choices in the building panel.
    /// </summary>
    public interface IBuildingPanelUser
    {
        void Choice(int m);
    }
}
