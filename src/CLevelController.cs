using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace game
{
    /// <summary>
    /// The level: starts its objects, keeps the inventory, the income bonuses and the danger, and ends the level.
    /// </summary>
    [DefaultExecutionOrder(-100)]
    public class CLevelController : MonoBehaviour
    {
        public static CLevelController Instance;
        public CBubble Bubble;
        public CBuildingResource defaultBuildingResource;
        public GameObject defaultCheckMark;
        public GameObject defaultInteractionVFX;
        [SerializeField]
        private ResourceList startInventory;
        [SerializeField]
        private Text inventoryText;
        [SerializeField]
        private Panel basePanel;
        [SerializeField]
        private Panel levelCompletePanel;
        // Raised on every inventory change.
        public UnityEvent OnResourceCountChange = new UnityEvent();
        // Passes the Name of each object whose stage changed.
        public UnityEvent<string> OnObjectStateChange = new UnityEvent<string>();

        public int Danger { get; private set; }

        private ResourceList inventory;
        private readonly ResourceList bonusIncome = new ResourceList();
        private float startTime;

        private void Awake()
        {
            Instance = this;
            inventory = startInventory.Copy();
            // The percent bonuses are the level's own.
            ResourcesBuilding.ResourceBonus = new ResourceList();
            OnResourceCountChange.AddListener(ShowInventory);
            ShowInventory();
        }

        // Runs before the objects' Start.
        private void Start()
        {
            startTime = Time.time;
            CInteractableObject[] objects = FindObjectsOfType<CInteractableObject>();
            foreach (CInteractableObject obj in objects)
            {
                obj.OnLevelStart();
                obj.OnStateChange.AddListener(info => OnObjectStateChange.Invoke(obj.Name));
            }
            foreach (Interactable.ObjectComponent component in FindObjectsOfType<Interactable.ObjectComponent>())
                component.OnStartObject();
            ChangeDanger();
        }

        private void ShowInventory()
        {
            inventoryText.text = CBubble.Describe(inventory);
        }

        public bool EnoughResources(ResourceList need)
        {
            return need.Keys.All(r => need[r] <= inventory[r]);
        }

        /// <summary>
        /// Takes the price when there is enough of it; else takes nothing.
        /// </summary>
        public bool PayPrice(ResourceList price)
        {
            if (!EnoughResources(price))
                return false;
            foreach (Sprite r in price.Keys)
                inventory[r] -= price[r];
            OnResourceCountChange.Invoke();
            return true;
        }

        public void AddResource(ResourceList add)
        {
            inventory.AddResourceList(add);
            OnResourceCountChange.Invoke();
        }

        /// <summary>
        /// Adds the list, the bonus and the flat bonus income of the list's resources.
        /// </summary>
        public void AddResource(ResourceList add, Vector3 position, ResourceList bonus)
        {
            ResourceList sum = add + bonus;
            foreach (Sprite r in add.Keys)
                sum[r] += bonusIncome[r];
            AddResource(sum);
        }

        public int GetInventoryObjectCount(Sprite resource)
        {
            return inventory[resource];
        }

        /// <summary>
        /// Objects of that name on that stage; an empty stage name counts those whose stages are all done.
        /// </summary>
        public int GetObjectCount(string objectName, string stageName)
        {
            return FindObjectsOfType<CInteractableObject>().Count(o => o.Name == objectName
                && (o.CurrentStage == null ? stageName == string.Empty : o.CurrentStage.StageName == stageName));
        }

        public void AddBonusIncomeResource(Sprite resource, int count)
        {
            bonusIncome[resource] += count;
        }

        public void AddBonusIncomeResourcePercent(Sprite resource, int percent)
        {
            ResourcesBuilding.ResourceBonus[resource] += percent;
        }

        // The danger weights of the objects not done.
        public void ChangeDanger()
        {
            Danger = FindObjectsOfType<CInteractableObject>().Where(o => o.CurrentStage != null).Sum(o => o.DangerWeight);
        }

        public bool IsUIPanelVisible()
        {
            return Panel.OpenPanels.Count > 0;
        }

        public bool IsBaseUIPanelVisible()
        {
            return Panel.OpenPanels.Contains(basePanel);
        }

        /// <summary>
        /// Keeps the medal earned by the level's time when it is better, and opens the level-complete panel.
        /// </summary>
        public void SetLevelComplete()
        {
            float time = Time.time - startTime;
            int medal = time <= CLevelConfig.Instance.goldTime ? 3 : time <= CLevelConfig.Instance.silverTime ? 2 : 1;
            string key = "level" + GameController.Current_level_number + "_medal";
            if (CProfileManager.getProperty(key) < medal)
                CProfileManager.setProperty(key, medal);
            CProfileManager.saveProfile();
            levelCompletePanel.Open();
        }
    }
}
