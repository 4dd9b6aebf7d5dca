/*
 * Moves a unit along a road path and hands it to its order on arrival. Go stores the order and
 * asks CWaypoints for a path from the last reached road point. Each Update then steps toward the
 * next path point, or toward the destination once no point is left, and on arrival calls
 * StartWorking on the order if it is still a work target. SetWorkAnimation and StopWorking only
 * set or clear busyTime, which together with the order decides IsFree.
 */
using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// A unit that walks the road to the object it is sent to and works there.
    /// </summary>
    public class CWorker : MonoBehaviour, IUniversalWorker
    {
        [SerializeField]
        private E_PEOPLE_TYPE type = E_PEOPLE_TYPE.E_WORKER;
        /// <summary>
        /// Units per second passed to MoveTowards; at 6 and a 0.05 s frame, one step covers at most
        /// 0.3.
        /// </summary>
        [SerializeField]
        private float speed = 6f;
        // Not yet in the work force.
        public bool isInactive;

        /// <summary>
        /// Null until the Point getter fills it with the nearest waypoint; after that it changes
        /// only as path points are reached.
        /// </summary>
        private Point point;
        /// <summary>
        /// Waypoints still ahead; the first is the next target, and each is removed once reached.
        /// </summary>
        private List<Point> path = new List<Point>();
        /// <summary>
        /// The place's position plus the offset, walked to after the path is empty.
        /// </summary>
        private Vector3 destination;
        private CInteractableObject order;
        private bool walking;
        /// <summary>
        /// Seconds of work left; Update lowers it every frame, so it drops below zero while idle,
        /// which IsFree accepts.
        /// </summary>
        private float busyTime;
        private WorkerShield shield;
        /// <summary>
        /// Shield state last applied, so the image child is switched only when that state changes.
        /// </summary>
        private bool shielded;

        public E_PEOPLE_TYPE worker_type { get { return type; } }

        public virtual bool TakesOrders { get { return true; } }

        /// <summary>
        /// After SetWorkAnimation with a time of 2, the worker is not free for about 2 seconds of
        /// frames, or until StopWorking.
        /// </summary>
        public bool IsFree { get { return TakesOrders && !order && busyTime <= 0; } }

        // The last road point reached.
        private Point Point { get { return point ?? (point = CWaypoints.Instance.GetNearest(transform.position)); } }

        private void Awake()
        {
            shield = GetComponent<WorkerShield>();
        }

        public bool CanReach(Point place)
        {
            // Any non-null path counts as reachable, even an empty one.
            return CWaypoints.Instance.GetPath(Point, place) != null;
        }

        public void Go(CInteractableObject target, Point place, Vector3 offset)
        {
            // Replaces the current order and path; the old target gets no Cancel from here.
            order = target;
            // Planned from the last reached road point, not from the current position, which may
            // lie between points.
            path = CWaypoints.Instance.GetPath(Point, place);
            destination = place.position + offset;
            walking = true;
        }

        public void Cancel(CInteractableObject target)
        {
            // A cancel for another target leaves a newer order alone.
            if (order != target)
                return;
            order = null;
            walking = false;
        }

        public void SetWorkAnimation(string animationName, float animationTime)
        {
            // The animation name is not used; only the time keeps the worker busy.
            busyTime = animationTime;
        }

        public void StopWorking(WorkerController obj, bool isFirst = true)
        {
            // Both arguments are ignored; the worker stops being busy at once.
            busyTime = 0;
        }

        private void Update()
        {
            // The shield hides the worker's picture.
            if (shield && shield.shield_enabled != shielded)
                transform.Find("image").gameObject.SetActive(!(shielded = shield.shield_enabled));
            busyTime -= Time.deltaTime;
            if (!walking)
                return;
            Vector3 next = path.Count > 0 ? path[0].position : destination;
            transform.position = Vector3.MoveTowards(transform.position, next, speed * Time.deltaTime);
            // MoveTowards lands exactly on the target once it is within one step, so this exact
            // comparison is met.
            if (transform.position != next)
                return;
            if (path.Count > 0)
            {
                // Recorded so that a later Go plans its path from here.
                point = path[0];
                path.RemoveAt(0);
                return;
            }
            walking = false;
            // An order cancelled on the way is not worked.
            if (order.isWorkTarget)
                order.StartWorking(this);
        }
    }
}
