using UnityEngine;

namespace game
{
    public class CSceneManager : MonoBehaviour
    {
        public static CSceneManager Instance;
        public void moveToScene(string sceneName, bool isAsync) { throw new System.NotImplementedException(); }
    }
}
