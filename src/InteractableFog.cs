/*
 * A forest variant used as fog, whose bubble reports zero items left. When its stages finish, it
 * disables its collider and fades every piece in random order. Each piece starts its fade between
 * zero and nine frames after the previous one, then takes about two seconds to fade and drift
 * away.
 */
namespace game
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;
    
    public class InteractableFog : InteractableForest
    {
        public override void OnLevelStart()
        {
            base.OnLevelStart();
            TreeCount = 0;
        }

        protected override void OnObjectStagesComplete()
        {
            GetComponent<Collider2D>().enabled = false;
            StartCoroutine(ClearAllFog());
        }

        IEnumerator ClearAllFog()
        {
            // Ordering by fresh Guids shuffles the pieces.
            foreach(var tree in Trees.OrderBy(_ => Guid.NewGuid()))
            {
                StartCoroutine(ClearFog(tree));
                var i = UnityEngine.Random.Range(0, 10);
                while(i>0)
                {
                    yield return null;
                    i--;
                }
            }
        }

        IEnumerator ClearFog(CInteractableObject fog)
        {
            Vector3 startPosition = fog.transform.position;
            // Each piece drifts one unit in a random direction.
            Vector3 endPosition = fog.transform.position + (Vector3)UnityEngine.Random.insideUnitCircle.normalized;
            
            var spriteRenderer = fog.GetComponentInChildren<SpriteRenderer>();
            var startColor = spriteRenderer.color;
            var endColor = startColor;
            endColor.a = 0f;

            // t falls from 1 by half the frame time, so the fade takes about two seconds; the end
            // values are set afterwards to remove any leftover from the last step.
            for (float t = 1; t > 0; t -= UnityEngine.Time.deltaTime / 2)
            {
                spriteRenderer.color = Color.Lerp(endColor, startColor, t);
                fog.transform.position = Vector3.Lerp(endPosition, startPosition, t);
                yield return null;
            }

            spriteRenderer.color = endColor;
            fog.transform.position = endPosition;
        }

        protected void OnMouseDown()
        {
        }
    }
}
