using UnityEngine;
using UnityEngine.Events;

namespace game
{
    public class CLevelController : MonoBehaviour
    {
        public static CLevelController Instance;
        public CBubble Bubble;
        public CBuildingResource defaultBuildingResource;
        public GameObject defaultCheckMark;
        public GameObject defaultInteractionVFX;
        public UnityEvent OnResourceCountChange = new UnityEvent();

        public bool PayPrice(ResourceList price) { throw new System.NotImplementedException(); }
        public bool EnoughResources(ResourceList need) { throw new System.NotImplementedException(); }
        public void AddResource(ResourceList add) { throw new System.NotImplementedException(); }
        public void AddResource(ResourceList add, Vector3 position, ResourceList bonus) { throw new System.NotImplementedException(); }
        public int GetInventoryObjectCount(Sprite resource) { throw new System.NotImplementedException(); }
        public int GetObjectCount(string objectName, string stageName) { throw new System.NotImplementedException(); }
        public void AddBonusIncomeResource(Sprite resource, int count) { throw new System.NotImplementedException(); }
        public void AddBonusIncomeResourcePercent(Sprite resource, int percent) { throw new System.NotImplementedException(); }
        public void ChangeDanger() { throw new System.NotImplementedException(); }
        public bool IsUIPanelVisible() { throw new System.NotImplementedException(); }
        public bool IsBaseUIPanelVisible() { throw new System.NotImplementedException(); }
        public void SetLevelComplete() { throw new System.NotImplementedException(); }
    }
}
