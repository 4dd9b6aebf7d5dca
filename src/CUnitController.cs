using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace game
{
    /// <summary>
    /// The level's work force: sends free units to the objects waiting for workers.
    /// </summary>
    [DefaultExecutionOrder(-200)]
    public class CUnitController : MonoBehaviour
    {
        public static CUnitController Instance;

        private readonly List<CWorker> units = new List<CWorker>();
        // The units sent to each object that is served.
        private readonly Dictionary<CInteractableObject, List<CWorker>> orders = new Dictionary<CInteractableObject, List<CWorker>>();

        private void Awake()
        {
            Instance = this;
            units.AddRange(FindObjectsOfType<CWorker>().Where(w => !w.isInactive));
        }

        public void WorkerStart(CWorker worker)
        {
            worker.isInactive = false;
            worker.gameObject.SetActive(true);
            units.Add(worker);
        }

        public CHero GetHero(E_PEOPLE_TYPE type)
        {
            return units.OfType<CHero>().FirstOrDefault(h => h.worker_type == type);
        }

        public bool HeroCanCame(E_PEOPLE_TYPE type, Point point, bool isAlarm)
        {
            return HeroesCanCame(new List<E_PEOPLE_TYPE>() { type }, point, isAlarm);
        }

        /// <summary>
        /// Each type listed needs a unit of its own that takes orders and can reach the point.
        /// </summary>
        public bool HeroesCanCame(List<E_PEOPLE_TYPE> types, Point point, bool isAlarm)
        {
            return types.GroupBy(t => t).All(g => units.Count(u => u.worker_type == g.Key && u.TakesOrders && u.CanReach(point)) >= g.Count());
        }

        private void Update()
        {
            // An object finished or cancelled frees its units.
            foreach (var order in orders.Where(o => !o.Key || !o.Key.isWorkTarget).ToList())
            {
                order.Value.ForEach(u => u.Cancel(order.Key));
                orders.Remove(order.Key);
            }

            foreach (CInteractableObject obj in FindObjectsOfType<CInteractableObject>())
            {
                if (!obj.isWorkTarget || orders.ContainsKey(obj))
                    continue;
                var crew = new List<CWorker>();
                foreach (RequiredWorker required in obj.CurrentStage.RequiredWorkers)
                {
                    Point place = obj.GetPlacePos(required.workerType);
                    CWorker unit = units.Where(u => u.IsFree && u.worker_type == required.workerType && !crew.Contains(u) && u.CanReach(place))
                        .OrderBy(u => (u.transform.position - place.position).sqrMagnitude).FirstOrDefault();
                    if (unit)
                        crew.Add(unit);
                }
                // The crew is sent only when all of it is free.
                if (crew.Count < obj.CurrentStage.RequiredWorkers.Count)
                    continue;
                orders[obj] = crew;
                for (int i = 0; i < crew.Count; i++)
                    crew[i].Go(obj, obj.GetPlacePos(crew[i].worker_type), obj.GetWorkersOffset());
            }
        }
    }
}
