/*
 * A CRestorable with an empty protected click hook.
 */
using UnityEngine;

namespace game
{
    public class CObjectWithChoices : CRestorable
    {
        protected void HandleClick()
        {
        }
    }
}
