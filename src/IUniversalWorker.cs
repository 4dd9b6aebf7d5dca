namespace game
{
    /// <summary>
    /// Anything that can work on an object's stage: a unit, or an object that is its own time worker.
    /// </summary>
    public interface IUniversalWorker
    {
        E_PEOPLE_TYPE worker_type { get; }
        void SetWorkAnimation(string animationName, float animationTime);
        void StopWorking(WorkerController obj, bool isFirst = true);
    }
}
