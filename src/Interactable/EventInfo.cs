namespace Interactable
{
    /// <summary>
    /// Passed with a stage change.
    /// </summary>
    public class EventInfo
    {
    }
}
