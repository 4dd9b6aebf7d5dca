using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// The level's settings: objectives, upgrade caps and medal times.
    /// </summary>
    [DefaultExecutionOrder(-400)]
    public class CLevelConfig : MonoBehaviour
    {
        public static CLevelConfig Instance;
        public List<CObective> objectives;
        // The cap of each E_UPGRADE_TYPE, in its order.
        [SerializeField]
        private List<int> upgradeCounts;
        // Seconds within which the level earns three medals, and two.
        public float goldTime = 120, silverTime = 300;

        private void Awake()
        {
            Instance = this;
        }

        public int GetUprgadeCountByType(E_UPGRADE_TYPE type)
        {
            return upgradeCounts[(int)type];
        }
    }
}
