/*
 * A forest made of tree objects. At level start, each stored tree position becomes a tree instance
 * under a TreeHolder child, with a two-step road branch from the forest's road point to the tree.
 * The trees' colliders are disabled, so clicks reach the forest, which passes them on to the
 * nearest free tree. The forest's own sprite is hidden, and its bubble shows the tree prefab's
 * costs and TreeCount.
 */
namespace game
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class InteractableForest : CInteractableObject
    {
        [SerializeField]
        [HideInInspector]
        private List<Vector3> TreePositions;
        [SerializeField]
        private CInteractableObject TreePrefab;
        [SerializeField]
        [HideInInspector]
        protected int TreeCount = 1;

        protected List<CInteractableObject> Trees = new List<CInteractableObject>();
        public override void OnLevelStart()
        {
            base.OnLevelStart();
             
            // The first neighbour of the place point serves as the road point.
            var roadPoint = PlacePos.neighbours[0];
            // Sorts trees by 2D squared distance to the road point, nearest first; this order is
            // the click order.
            TreePositions = TreePositions.OrderBy(t => ((Vector2)transform.TransformPoint(t) - (Vector2)roadPoint.position).sqrMagnitude).ToList();
            
            // A half-unit step from the place toward the road point sets where each tree's branch
            // turns off.
            Vector3 roadVec = (roadPoint.position - PlacePos.position).normalized * 0.5f;
            Transform newObjectHolder = new GameObject().transform;
            newObjectHolder.name = "TreeHolder";
            newObjectHolder.parent = transform;
            newObjectHolder.localPosition = Vector3.zero;
            PolygonCollider2D collider = gameObject.GetComponent<PolygonCollider2D>();
            
            foreach (var tree in TreePositions)
            {
                var treePos = transform.TransformPoint(tree);
                treePos.z = 0;
                // Each tree gets a road leaf offset by roadVec and, hanging from it, a leaf at the
                // tree itself.
                Point pRoad = CWaypoints.Instance.AddLeaf(roadPoint, treePos + roadVec);
                CWaypoints.Instance.AddLeaf(pRoad, treePos);
                var t = Instantiate(TreePrefab, newObjectHolder);
                Trees.Add(t);
                t.transform.localPosition = tree;
                // Each tree also registers its own place through OnLevelStart.
                t.OnLevelStart();
                t.GetComponentInChildren<Collider2D>().enabled = false;
            }
            mainImage.GetComponent<SpriteRenderer>().enabled = false;
            OnBubbleInfoUpdate.AddListener(BubbleInfoAdd);
        }

        void BubbleInfoAdd(BubbleInfo Info)
        {
            // Replaces the bubble's costs with one tree's costs, not the forest's.
            Info.incomRes = TreePrefab.CurrentStage.Incom.Resources;
            Info.needRes = TreePrefab.CurrentStage.Price.Resources;
            Info.timesLeft = TreeCount;
        }

        /// <summary>
        /// Gives the click to the first tree that is not finished and not yet a work target. If
        /// three pending trees come before any such tree, nothing happens. Example: if trees A and
        /// B are pending and C is free, C gets the click; if A, B and C are all pending, the click
        /// is dropped.
        /// </summary>
        protected void OnMouseDown()
        {
            int workTargetsCount = 0;
            foreach(var tree in Trees)
            {
                if (tree.CurrentStage == null)
                    continue;
                if (tree.isWorkTarget)
                {
                    workTargetsCount++;
                    if (workTargetsCount >= 3) return;
                    continue;
                }
                tree.HandleInteraction();
                return;

            }
        }

        protected void OnMouseOver()
        {
            if(Input.GetMouseButtonUp(1))
            {
                foreach (var tree in Trees)
                {
                    if (tree.CurrentStage == null)
                        continue;
                    if (tree.isWorkTarget)
                    {
                        // The tree repeats the right-button test in the same frame. If it cancels,
                        // its marker is hidden and the loop stops after that first cancelled tree.
                        tree.OnMouseOver();
                        if (!tree.isWorkTarget)
                            return;
                    }
                }
            }
        }
    }
}
