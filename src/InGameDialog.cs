using UnityEngine;

namespace game
{
    public class InGameDialog : MonoBehaviour
    {
        public void StartInGameDialog(CDialog dialog) { throw new System.NotImplementedException(); }
    }
}
