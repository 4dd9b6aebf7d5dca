/*
 * A repeating countdown driven by Update. While not paused, it adds game time and reports progress
 * through InCount. When CountTime is reached, it restarts, fires AfterCount, hides two sprites
 * under "main_image", and pauses if IsPauseAfterCount is set. PlayTimer resumes the count and
 * passes the remaining time to AfterStart.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace game
{
	public class TimerAction : MonoBehaviour
	{
        [Serializable]
        public class UnityEventF : UnityEvent<float> { }

        public bool IsPause;
        public bool IsPauseAfterCount;
        public float CountTime;

        public UnityEventF AfterStart;
        public UnityEvent AfterCount;
        public UnityEventF InCount;

        private float curentTime;

        public void PlayTimer()
        {
            IsPause = false;
            AfterStart.Invoke(CountTime - curentTime);
        }

        public void PauseTimer()
        {
            IsPause = true;
        }

        public void ResetTimer()
        {
            curentTime = 0;
            InCount.Invoke(0);
        }

        public void StopTimer()
        {
            curentTime = 0;
            IsPause = true;
        }

        void Update()
        {
            if (IsPause) return;

            curentTime += Time.deltaTime;
            // Progress is curentTime / CountTime; with CountTime 4 and 1 second elapsed, it sends
            // 0.25, and the last frame can send slightly more than 1.
            InCount.Invoke(curentTime / CountTime);

            if (curentTime < CountTime)
                return;
            // Any overshoot past CountTime is dropped, and the next round starts from zero.
            curentTime = 0;

            AfterCount.Invoke();

            transform.Find("main_image").GetChild(0).GetComponentInChildren<SpriteRenderer>().enabled = false;
            transform.Find("main_image").GetChild(1).GetComponentInChildren<SpriteRenderer>().enabled = false;
            IsPause = IsPauseAfterCount;
        }
	}
}
