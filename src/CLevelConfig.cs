using System.Collections.Generic;
using UnityEngine;

namespace game
{
    public class CLevelConfig : MonoBehaviour
    {
        public static CLevelConfig Instance;
        public List<CObective> objectives;
        public int GetUprgadeCountByType(E_UPGRADE_TYPE type) { throw new System.NotImplementedException(); }
    }
}
