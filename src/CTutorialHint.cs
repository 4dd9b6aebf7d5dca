/*
 * One step of a linked tutorial chain. Awake counts in isChainStart how many hints point at each
 * hint through nextHint. Only hints with a count of 0 (chain heads) start by themselves, once
 * their start resources are present; later hints start when a predecessor calls chainStart. A
 * shown hint ends when all of its arrows report ArowDeactiv or its timer runs out, and even then
 * only once the needToEnd resources are present; it then destroys its arrows, deactivates itself
 * and starts the next hint. Every wait goes through WaitResAndDo, which also holds off while a
 * dialog panel is current.
 */
using UnityEngine;
using System.Collections;
using game;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/*
 * Шаг туториала.
 * !! указывается поле TipButton, этот обьект должен быть на сцене и распологаен в одном из UI обьектов
 * который описывает панелти взаимодействия с обьектами
 * Для FightObject Type = E_TYPE_WINDOW.FIGHT первый элемент родителя UI FightPanel
 * Для Building Type = E_TYPE_WINDOW.COMMON  первый элемент родителя UI CommonPanel_v2
 * 
 */
namespace game
{


    public class CTutorialHint : MonoBehaviour
    {
        public ResourceList needToStart;
        public float timeToEnd;
        public CTutorialHint nextHint;
        public ResourceList needToEnd;
        public TutorialArrowConfig[] TutorialArrowConfigs;
        public CTutorialArrow TutorialArrowPrefrab;
        public bool isPanelTutorial;
        CTutorialArrow[] TutorialArrows;
        delegate void simpleDeligate();

        bool isTimeActiv;
        int ActivateArowCount;

        int isChainStart;
        bool isChainEnd;
        bool isStartWate;

        public bool SkipOnEasi;

        void Awake()
        {
            // Done in Awake so every predecessor count is in place before any hint's Start reads
            // it.
            if (nextHint)
            {
                nextHint.isChainStart++;
            }
        }

        void Start()
        {
            isTimeActiv = timeToEnd > 0;
            ActivateArowCount = TutorialArrowConfigs.Length;

            TutorialArrows = new CTutorialArrow[ActivateArowCount];
            // Creates one arrow per config, placed under this hint's parent.
            for (int i = ActivateArowCount, j = 0; j < i; j++)
            {
                TutorialArrows[j] = Instantiate(TutorialArrowPrefrab);
                TutorialArrows[j].transform.SetParent(transform.parent);
                TutorialArrows[j].InitializeByParent(this, TutorialArrowConfigs[j]);
            }


            // The hint's images stay hidden until chainStart shows them.
            selfShow(false);

            // Keeps the timer in Update from running until the hint is actually shown.
            isStartWate = true;

            if (isChainStart <= 0)
            {

                // Only chain heads read the profile flag; a stored 0 turns this hint and all of
                // its successors off.
                isChainEnd = CProfileManager.getCommonProperty("isShowHint") == 0;

                if (isChainEnd)
                {
                    chainOff();
                    return;
                }
                else
                {
                    StartCoroutine(WaitResAndDo(needToStart, () => { chainStart(); }));
                }
            }
        }

        void chainStart()
        {
            // Each predecessor's call counts down once; with two hints pointing here, the first
            // call leaves 1 and returns, and the second goes on.
            isChainStart--;

            if (0 < isChainStart)
            {
                return;
            }

            // Resources may have dropped since the wait ended, so the hint waits again; the
            // re-entry lowers the count once more, leaving it at or below zero, so this check
            // still passes.
            if (!CLevelController.Instance.EnoughResources(needToStart))
            {
                StartCoroutine(WaitResAndDo(needToStart, () => { chainStart(); }));
                return;
            }

            // A hint already marked ended, or one marked skippable when the profile difficulty is
            // easy, hands over to the next hint without being shown.
            if (isChainEnd || (SkipOnEasi && CProfileManager.CurrentProfileDifficulty == DIFFICULTY_NAMES.EASY)) //мы выходим из хинт чейна
            {
                if (nextHint)
                {
                    nextHint.chainStart();
                }
                return;
            }

            //всем стрелочкам показать
            foreach (CTutorialArrow tutorial in TutorialArrows)
            {
                tutorial.Show();
            }
            selfShow(true);
            isStartWate = false;
            // Tells the control which panel decides the canvas order while this hint is up.
            transform.parent.GetComponent<CTutorialControl>().isPanelTutorial = isPanelTutorial;
        }

        void Update()
        {
            if (!isTimeActiv) return;
            if (isStartWate) return;

            // Counts scaled game time, so the timer stops while timeScale is zero.
            timeToEnd -= Time.deltaTime;
            if (timeToEnd < 0)
            {
                GoNextHint();
            }
        }

        void selfShow(bool isOn)
        {
            foreach (Image image in transform.GetComponentsInChildren<Image>(true))
            {
                image.gameObject.SetActive(isOn);
            }

        }

        public void hideHint()
        {
            selfShow(false);

            // Once no arrows remain, the timer is set to zero; if the timer is active, the next
            // Update takes it below zero and calls GoNextHint.
            if (ActivateArowCount <= 0)
            {
                timeToEnd = 0;
            }
        }

        public void SkipTutorial()
        {
            transform.parent.GetComponent<CTutorialControl>().ShowSkipMenu();
        }

        public void ArowDeactiv()
        {


            ActivateArowCount--;
            if (ActivateArowCount <= 0)
            {
                GoNextHint();
            }
        }

        void GoNextHint()
        {


            // A running timer holds the step; if the arrows finish with 3 seconds left, Update
            // calls this again when the time runs out.
            if (0 < timeToEnd)
            {
                return;
            }

            if (!CLevelController.Instance.EnoughResources(needToEnd))
            {
                StartCoroutine(
                    WaitResAndDo(needToEnd, () => { GoNextHint(); }));
                return;
            }

            foreach (CTutorialArrow TutorialArrow in TutorialArrows)
            {
                Destroy(TutorialArrow.gameObject);
            }

            gameObject.SetActive(false);

            // If predecessors have not yet started this hint, it does not pass control on now;
            // isChainEnd makes its later chainStart skip straight to the next hint.
            if (isChainStart <= 0)
            {
                if (nextHint)
                {
                    nextHint.chainStart();
                }
            }
            else
            {
                isChainEnd = true;
            }
        }

        IEnumerator WaitResAndDo(ResourceList need, simpleDeligate p)
        {
            // Waits for the end of the frame, then for any current dialog panel to close, then for
            // at least one more frame until the resources suffice.
            yield return new WaitForEndOfFrame();

            while (CLevelController.Instance.GetComponent<CDialog>().DialogPanel.IsCurrent) { yield return null; }

            do
            {
                yield return null;
            }
            while (!CLevelController.Instance.EnoughResources(need));

            p();
        }

        void chainOff()
        {
            // Switches this hint off, then does the same for every hint further down the chain.
            HintOff();

            if (nextHint)
            {
                nextHint.chainOff();
            }
        }


        public void HintOff()
        {
            selfShow(false);
            // The arrow array is still null if this runs before Start.
            if (TutorialArrows == null) return;

            foreach (CTutorialArrow TutorialArrow in TutorialArrows)
            {
                if (TutorialArrow)
                {
                    Destroy(TutorialArrow.gameObject);
                }
            }

            // An empty array means later HintOff or GoNextHint calls find nothing left to destroy.
            TutorialArrows = new CTutorialArrow[] { };

            gameObject.SetActive(false);
        }
    }

}
