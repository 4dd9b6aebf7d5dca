/*
 * Hides and shows the heroes of the listed people types by toggling each hero's "image" child and
 * calling its SetVisible. TeleportAway hides them after 3.5 seconds and TeleportAwayNow hides them
 * at once. TeleportInGame hides them and shows them again 3.5 seconds later. WaitForSeconds
 * follows scaled game time, and the coroutines stop if this object is deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace game
{
	public class TeleportFeatures : MonoBehaviour
	{
        public List<E_PEOPLE_TYPE> PeoplesType = new List<E_PEOPLE_TYPE>();

        public void TeleportAway()
        {
            StartCoroutine(Away(3.5f));
        }


        public void TeleportAwayNow()
        {
            StartCoroutine(Away(0));
        }

        IEnumerator Away(float waitTime)
        {
            if (waitTime > 0)
                yield return new WaitForSeconds(waitTime);

            SetVisibility(false);
        }

        public void TeleportInGame()
        {
            StartCoroutine(In());
        }

        IEnumerator In()
        {
            SetVisibility(false);
            yield return new WaitForSeconds(3.5f);
            SetVisibility(true);
        }

        void SetVisibility(bool visibility)
        {
            foreach (E_PEOPLE_TYPE p in PeoplesType)
            {
                CHero someHero = CUnitController.Instance.GetHero(p);
                someHero.transform.Find("image").gameObject.SetActive(visibility);
                someHero.SetVisible(visibility);
            }
        }
    }
}
