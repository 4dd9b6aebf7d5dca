using UnityEngine;

namespace game
{
    public class CDialog : MonoBehaviour
    {
        public Panel DialogPanel;
    }
}
