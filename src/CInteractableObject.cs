/*
 * Runs clickable level objects through a list of stages, where each stage has a price and a team
 * of required workers. A click goes to HandleInteraction, which checks that the workers can reach
 * the object, pays the price and shows a check marker. Workers reported through StartWorking fill
 * the current stage's worker slots. When every slot is filled, a timer calls FinishWorking, which
 * adds the stage's income to the attached resource, moves to the next stage and raises
 * OnStateChange. After the last stage the index becomes -1 and subclasses react in
 * OnObjectStagesComplete. OnLevelStart must run before PlacePos is read, because it registers the
 * object's place on the waypoint graph.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


namespace game
{
    /// <summary>
    /// Concrete serializable event type that passes a BubbleInfo to listeners before a bubble is
    /// shown.
    /// </summary>
    [System.Serializable]
    public class BubbleInfoEvent : UnityEvent<BubbleInfo> { }

    public abstract class CInteractableObject : MonoBehaviour
    {
        #region PUBLIC_MEMBERS
        public string Name;

        [SerializeField]
        private string nameTitle;

        /// <summary>
        /// The setter stores the text looked up for the given key, so reading the property back
        /// returns the replaced text, not the key.
        /// </summary>
        public string NameTitle
        {
            get => nameTitle;

            set => nameTitle = TextReplaceController.GetTextByKey(value);
        }
        [SerializeField]
        protected List<Stage> stages;

        public List<Stage> Stages { get { return stages; } }
        [SerializeField]
        protected UnityEvent StartupInteraction;

        protected int currentStageIndex = 0;

        /// <summary>
        /// Returns null once the index is -1, which MoveToNextStage sets after the last stage;
        /// HandleInteraction, OnMouseEnter and ResetArrivedWorkers test for that case.
        /// </summary>
        public virtual Stage CurrentStage {
            get
            {
                if (currentStageIndex <= -1)
                {
                    return null;
                }
                else
                {
                    return stages[currentStageIndex];
                }
            }
        }

        /// <summary>
        /// Every assignment asks the level controller to recompute danger, even when the value does
        /// not change.
        /// </summary>
        public int DangerWeight
        {
            get => dangerWeight;
            set
            {
                dangerWeight = value;
              
                CLevelController.Instance.ChangeDanger();
            }
        }


        [SerializeField]
        private int dangerWeight = 1;

        public bool InteractionDisabled { get; set; } = false;

        /// <summary>
        /// The setter keeps placePoses at one entry, adding it when the list is empty and replacing
        /// it otherwise. The getter reads that entry, so it needs an earlier set, such as the one
        /// in OnLevelStart.
        /// </summary>
        public Point PlacePos { get => placePoses[0]; set { if (placePoses.Count == 0) placePoses.Add(value); else placePoses[0] = value; } }

        #endregion
        #region HIDDEN_MEMBERS
        protected Interactable.HitImage mainImage;
        private GameObject checkMarker;
        private Collider2D _collider;
        
        /// <summary>
        /// Workers that have reached the object for the current stage. Their count against the
        /// stage's required workers decides when the work timer starts and whether a right click
        /// may still cancel.
        /// </summary>
        private readonly List<IUniversalWorker> arrivedWorkers = new List<IUniversalWorker>();
        /// <summary>
        /// True from ShowMarker until HideMarker; subclasses use it to ignore clicks while work is
        /// pending.
        /// </summary>
        [HideInInspector]
        public bool isWorkTarget = false;
        protected CBuildingResource res;
        [HideInInspector]
        public BubbleInfoEvent OnBubbleInfoUpdate = new BubbleInfoEvent();
        [HideInInspector]
        public UnityEvent<Interactable.EventInfo> OnStateChange = new UnityEvent<Interactable.EventInfo>();
        /// <summary>
        /// Step counter for GetWorkersOffset, set back to zero whenever the arrived workers are
        /// cleared.
        /// </summary>
        protected int workersOffsetIndex;

        private readonly List<Point> placePoses = new List<Point>();

        #endregion

        protected void Awake()
        {
            // A res that is already assigned is kept; otherwise a child named Resource supplies
            // it, and OnLevelStart creates a default one if both are missing.
            if (res == null)
                if (transform.Find("Resource"))
                    res = transform.Find("Resource").GetComponent<CBuildingResource>();
            _collider = GetComponent<Collider2D>();
            mainImage = GetComponentInChildren<Interactable.HitImage>();
            if (!mainImage)
                Debug.LogError("Missing HitImage for CInteractableObject. GameObject: " + gameObject.name);
        }

        public virtual void OnLevelStart()
        {
            // Its place is a new leaf of the road, hung from the nearest waypoint.
            PlacePos = CWaypoints.Instance.AddLeaf(CWaypoints.Instance.GetNearest(transform.position), transform.position);
            if(res == null)
                res = Instantiate(CLevelController.Instance.defaultBuildingResource, transform, false);

            StartCoroutine(LateStart());
            // The resource starts hidden; FinishWorking shows it once it holds income.
            if (res)
                res.EnableRes(false);
        }

        /// <summary>
        /// Waits one frame, so StartupInteraction listeners run after the frame in which the level
        /// started.
        /// </summary>
        private IEnumerator LateStart()
        {
            yield return null;
            StartupInteraction.Invoke();
        }

        public void StartAlarm()
        {
        }

        /// <summary>
        /// The point's depth is replaced by the depth of the bounds centre, so only x and y decide.
        /// For bounds centred at z 0 that span 0..2 in x and y, the point (1, 1, -10) is tested as
        /// (1, 1, 0) and lies inside.
        /// </summary>
        public bool PointInObjectColliderZone(Vector3 pos)
        {
            if (!_collider || !_collider.enabled)
                return false;
            var bounds = _collider.bounds;
            pos.z = bounds.center.z;
            return bounds.Contains(pos);
        }

        /// <summary>
        /// The marker is created once as a child and is only reactivated after that.
        /// </summary>
        public void ShowMarker()
        {
            if (checkMarker == null)
            {
                checkMarker = Instantiate(CLevelController.Instance.defaultCheckMark, transform, false);
            }
            else
            {
                checkMarker.SetActive(true);
            }

            isWorkTarget = true;
        }

        public void HideMarker()
        {
            if (checkMarker != null)
            {
                checkMarker.SetActive(false);
            }
            isWorkTarget = false;
        }

        public Point GetPlacePos(E_PEOPLE_TYPE type)
        {
            return PlacePos;
        }

        public void Deactivate()
        {
            CLevelController.Instance.ChangeDanger();
        }

        /// <summary>
        /// The checks run in order. A pending marker or disabled interaction ignores the click, and
        /// so does a finished object. Unreachable workers stop the click before any payment. A
        /// special requirement sprite blocks the click before PayPrice is called, so nothing is
        /// charged. Only a click that passes every check shows the marker.
        /// </summary>
        public void HandleInteraction()
        {
            if ((checkMarker != null && checkMarker.activeSelf) || InteractionDisabled)
            {
                return;
            }

            if(currentStageIndex < 0)
            {
                return;
            }

            if (!IsAllWorkerCanCame(true))
            {
                OnObjectUnreachable();
                return;
            }

            if (CurrentStage.Price.SpecialRequirementsSprite || !CLevelController.Instance.PayPrice(CurrentStage.Price.Resources))
            {
                OnFailToMatchObjectStageRequirements();
                return;
            }

            OnClickAnimation();
        }

        /// <summary>
        /// One type is collected per required slot, so two slots of the same type pass that type
        /// twice; the check uses the first place point.
        /// </summary>
        protected bool IsAllWorkerCanCame(bool isAlarm)
        {
            List<E_PEOPLE_TYPE> requiredWorkerTypes = new List<E_PEOPLE_TYPE>(CurrentStage.RequiredWorkers.Count);
            foreach (RequiredWorker rW in CurrentStage.RequiredWorkers)
            {
                requiredWorkerTypes.Add(rW.workerType);
            }

            return CUnitController.Instance.HeroesCanCame(requiredWorkerTypes, placePoses[0], isAlarm);

        }



        /// <summary>
        /// Stopping all coroutines also cancels a running EndWorkAfterTime timer; the object
        /// returns to stage 0 with interaction enabled.
        /// </summary>
        public void ResetObject(bool allTargets = false)
        {
            HideMarker();
            StopAllCoroutines();
            ResetArrivedWorkers();
            currentStageIndex = 0;
            InteractionDisabled = false;
        }

        /// <summary>
        /// Fills the first free slot whose type matches the worker; a worker with no matching free
        /// slot is ignored. Example: on a stage with two slots, the first arrival is only recorded.
        /// The second brings the count to two, which invokes StartInteraction and starts the work
        /// timer.
        /// </summary>
        public void StartWorking(IUniversalWorker worker)
        {
            RequiredWorker reqWorker = CurrentStage.RequiredWorkers.Find(w => w.Worker == null && CommonIncludes.IsPeopleTypesEqual(w.workerType, worker.worker_type));

            // A result equal to the default value means Find matched no slot.
            if (reqWorker.Equals(default(RequiredWorker)))
            {
                return;
            }
            // The list holds copies: the filled slot is written back.
            int slot = CurrentStage.RequiredWorkers.IndexOf(reqWorker);
            reqWorker.Worker = worker;
            CurrentStage.RequiredWorkers[slot] = reqWorker;
            worker.SetWorkAnimation(reqWorker.Animation, CurrentStage.WorkTime);
            arrivedWorkers.Add(worker);
            if (arrivedWorkers.Count >= CurrentStage.RequiredWorkers.Count)
            {
                CurrentStage.interaction.StartInteraction.Invoke(CurrentStage.WorkTime);


                StartCoroutine(EndWorkAfterTime(worker, CurrentStage.WorkTime));
            }
        }

        /// <summary>
        /// Overload for work that finishes without a worker, as in InteractableClicker.
        /// </summary>
        public void FinishWorking()
        {
            FinishWorking(null);
        }

        public void FinishWorking(IUniversalWorker worker)
        {
            // The stage income is added to the resource's own stored income. The resource is shown
            // only while that total is not empty, with its first resource as the icon.
            if (res)
            {
                res.CurrentStage.Incom.Resources += CurrentStage.Incom.Resources;
                res.EnableRes(!res.CurrentStage.Incom.Resources.IsEmpty(), CurrentStage.Incom.Resources.GetFirstResource());
            }

            // Slots are cleared before MoveToNextStage because ResetArrivedWorkers works on
            // CurrentStage. After the move it would clear the next stage's slots and leave the
            // finished stage's slots filled.
            ResetArrivedWorkers();


            HideMarker();
            // The sprite and EndInteraction belong to the finished stage as well, so they must
            // also run before the move.
            if (CurrentStage.StageSprite)
                mainImage.GetComponent<SpriteRenderer>().sprite = CurrentStage.StageSprite;
            CurrentStage.interaction.EndInteraction.Invoke();

            MoveToNextStage();
            OnStateChange.Invoke(new Interactable.EventInfo());
        }

        /// <summary>
        /// Below the last index, the index grows by inc; on the last stage it becomes -1 and
        /// OnObjectStagesComplete runs. Example: with three stages, finishing index 2 gives -1;
        /// with one stage, index 0 goes straight to -1.
        /// </summary>
        public virtual void MoveToNextStage(int inc = 1)
        {
            if(currentStageIndex < stages.Count-1)
            {
                currentStageIndex+= inc;
            }
            else
            {
                currentStageIndex = -1;
                OnObjectStagesComplete();
            }
        }

        protected virtual void OnObjectStagesComplete()
        {
        }

        protected void OnClickAnimation()
        {
            ShowMarker();
            CLevelController.Instance.Bubble.HideBubble();
            CLevelController.Instance.Bubble.ClickSound();
        }

        protected void CreateDefaultVfx()
        {
            // The effect is spawned at the object's position and destroyed after two seconds.
            GameObject vfx = Instantiate(CLevelController.Instance.defaultInteractionVFX);
            vfx.transform.position = transform.position;
            Destroy(vfx.gameObject, 2);
        }

        protected void OnMouseEnter()
        {
            // The hit cursor is set even when interaction is disabled; only the bubble is skipped
            // in that case.
            game.GameController.setCursor(game.CURSOR_TYPE.HIT_CURSOR);
            if (InteractionDisabled)
            {
                return;
            }

            BubbleInfo info;
            if (CurrentStage != null)
            {
                info = new BubbleInfo(NameTitle, transform.position,CurrentStage.Price.Resources, CurrentStage.Incom.Resources, E_PEOPLE_TYPE.E_TIME, CurrentStage.Price.SpecialRequirementsSprite);

            }
            else
            {
                info = new BubbleInfo(NameTitle, transform.position, null, null, E_PEOPLE_TYPE.E_TIME, null);
            }
            // When a plain worker can reach the place but the full team cannot, the bubble also
            // lists a worker icon with the number of required slots. The change is made to a copy,
            // so the stage's price list stays unchanged.
            if (CurrentStage != null && CUnitController.Instance.HeroCanCame(E_PEOPLE_TYPE.E_WORKER,placePoses[0], false) && !IsAllWorkerCanCame(false))
            {
                ResourceList tempList = info.needRes.Copy();
                tempList.Add(CLevelController.Instance.Bubble.PeopleTypeToSprite[(int)E_PEOPLE_TYPE.E_WORKER], CurrentStage.RequiredWorkers.Count);
                info.needRes = tempList;
            }
            // Listeners may rewrite the info before it is shown.
            OnBubbleInfoUpdate.Invoke(info);

            CLevelController.Instance.Bubble.ShowBubble(info);
        }

        /// <summary>
        /// Puts workers on alternate sides at widening distances; integer division makes index
        /// pairs share a distance. Example: index 1 gives 0, 2 gives (0.5, 0, 0), 3 gives (-0.5, 0,
        /// 0), 4 gives (1, 0, 0) and 5 gives (-1, 0, 0).
        /// </summary>
        public virtual Vector3 GetWorkersOffset()
        {
            workersOffsetIndex++;

            float pos = (workersOffsetIndex / 2) * ((workersOffsetIndex % 2) - 0.5f);
            return Vector3.left * pos;
        }

        public void OnMouseOver()
        {
            if (!InteractionDisabled)
            {
                // A right-button release on a pending object refunds the price and clears the
                // team. This works only while fewer workers have arrived than required, so work
                // whose timer has started cannot be cancelled.
                if (Input.GetMouseButtonUp(1) && checkMarker != null && checkMarker.activeSelf && arrivedWorkers.Count < CurrentStage.RequiredWorkers.Count)
                {
                    CLevelController.Instance.AddResource(CurrentStage.Price.Resources);
                    HideMarker();
                    ResetArrivedWorkers();
                }
            }
        }

        /// <summary>
        /// Also resets the offset counter. The loop checks CurrentStage on each pass, so on a
        /// finished object no slot is touched.
        /// </summary>
        private void ResetArrivedWorkers()
        {
            arrivedWorkers.Clear();
            workersOffsetIndex = 0;
            // The stage's worker slots are freed with them.
            for (int i = 0; CurrentStage != null && i < CurrentStage.RequiredWorkers.Count; i++)
            {
                RequiredWorker slot = CurrentStage.RequiredWorkers[i];
                slot.Worker = null;
                CurrentStage.RequiredWorkers[i] = slot;
            }
        }


        protected void OnMouseExit()
        {
            CLevelController.Instance.Bubble.HideBubble();
        }

        /// <summary>
        /// Started when the team is complete; ResetObject stops it before it fires.
        /// </summary>
        private IEnumerator EndWorkAfterTime(IUniversalWorker worker, float workTime)
        {
            yield return new WaitForSeconds(workTime);
            FinishWorking(worker);
        }

        private void OnFailToMatchObjectStageRequirements()
        {
            CLevelController.Instance.Bubble.NeedResourcesSound();
        }

        private void OnObjectUnreachable()
        {
        }
    }
}
