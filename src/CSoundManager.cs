using UnityEngine;

namespace game
{
    public static class CSoundManager
    {
        public static float musicVolume { get { throw new System.NotImplementedException(); } }
        public static void StopSceneMusic() { throw new System.NotImplementedException(); }
        public static void StartSceneMusic() { throw new System.NotImplementedException(); }
        public static void StartSound(MonoBehaviour owner, AudioSource source, AudioClip clip, float delay) { throw new System.NotImplementedException(); }
    }
}
