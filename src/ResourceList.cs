/*
 * Keeps resource counts as a serializable list of sprite and count entries, searched linearly by
 * sprite. The indexer reads 0 for a missing sprite and adds an entry on its first write. Add, the
 * + operator and Copy all go through it, so merging two lists sums the counts of equal sprites,
 * while * keeps only sprites found in both lists. IsEmpty and GetFirstResource skip entries whose
 * count is zero or below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace game
{
    /// <summary>
    /// Counts by resource sprite; a missing resource reads 0.
    /// </summary>
    [Serializable]
    public class ResourceList
    {
        [Serializable]
        public class ResourceCount
        {
            public Sprite resource;
            public int count;
        }

        public static readonly ResourceList EmptyResourceList = new ResourceList();

        [SerializeField]
        private List<ResourceCount> counts = new List<ResourceCount>();

        public ResourceList()
        {
        }

        /// <summary>
        /// Pairs with the same sprite are summed: (wood, 2) and (wood, 3) give wood 5.
        /// </summary>
        public ResourceList(params KeyValuePair<Sprite, int>[] resources)
        {
            foreach (var pair in resources)
                Add(pair.Key, pair.Value);
        }

        public IEnumerable<Sprite> Keys { get { return counts.Select(c => c.resource); } }

        public int this[Sprite resource]
        {
            get
            {
                ResourceCount c = counts.Find(r => r.resource == resource);
                return c == null ? 0 : c.count;
            }
            set
            {
                ResourceCount c = counts.Find(r => r.resource == resource);
                if (c == null)
                    counts.Add(new ResourceCount() { resource = resource, count = value });
                else
                    c.count = value;
            }
        }

        public bool ContainsKey(Sprite resource)
        {
            return counts.Exists(r => r.resource == resource);
        }

        public void Add(Sprite resource, int count)
        {
            // A missing sprite reads 0 and is then written, so this creates the entry; a negative
            // count lowers the total.
            this[resource] += count;
        }

        public void AddResourceList(ResourceList other)
        {
            // Snapshot of the entries; a.AddResourceList(a) doubles each of a's counts.
            foreach (ResourceCount c in other.counts.ToList())
                Add(c.resource, c.count);
        }

        public static ResourceList operator +(ResourceList a, ResourceList b)
        {
            // Copied first so that neither operand changes: {wood 2} + {wood 3, stone 1} gives
            // {wood 5, stone 1}.
            ResourceList sum = a.Copy();
            sum.AddResourceList(b);
            return sum;
        }

        /// <summary>
        /// Product of the counts of the resources found in both lists.
        /// </summary>
        public static ResourceList operator *(ResourceList a, ResourceList b)
        {
            ResourceList product = new ResourceList();
            // {wood 2, stone 4} * {wood 3} gives {wood 6}; sprites that are only in b are dropped.
            foreach (ResourceCount c in a.counts)
                if (b.ContainsKey(c.resource))
                    product.Add(c.resource, c.count * b[c.resource]);
            return product;
        }

        public bool IsEmpty()
        {
            // Zero or negative counts don't count, so {wood 0} is empty.
            return !counts.Exists(c => c.count > 0);
        }

        public Sprite GetFirstResource()
        {
            // The first entry with a positive count, in list order, or null if there is none.
            ResourceCount c = counts.Find(r => r.count > 0);
            return c == null ? null : c.resource;
        }

        public ResourceList Copy()
        {
            // New entries are built, so changing the copy's counts leaves this list's counts as
            // they are; the sprites themselves are shared.
            ResourceList copy = new ResourceList();
            copy.AddResourceList(this);
            return copy;
        }
    }
}
