using UnityEngine;

namespace game
{
    public class CInGameAwards : MonoBehaviour
    {
        public static CInGameAwards Instance;
        public void addProgress(string awardName, int delta) { throw new System.NotImplementedException(); }
    }
}
