using System.Collections.Generic;
using UnityEngine;

namespace game
{
    public class CUnitController : MonoBehaviour
    {
        public static CUnitController Instance;
        public bool HeroCanCame(E_PEOPLE_TYPE type, Point point, bool isAlarm) { throw new System.NotImplementedException(); }
        public bool HeroesCanCame(List<E_PEOPLE_TYPE> types, Point point, bool isAlarm) { throw new System.NotImplementedException(); }
        public void WorkerStart(CWorker worker) { throw new System.NotImplementedException(); }
        public CHero GetHero(E_PEOPLE_TYPE type) { throw new System.NotImplementedException(); }
    }
}
