/*
 * Holds the resources a stage gives, in a list that starts empty.
 */
using System;

namespace game
{
    [Serializable]
    public class StageIncom
    {
        public ResourceList Resources = new ResourceList();
    }
}
