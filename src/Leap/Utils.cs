using Leap;
using UnityEngine;

namespace Leap
{
    public static class Utils
    {
        /** Ignores physics collisions between every enabled child collider
          * of the first game object and every enabled child collider of the
          * second one.
          **/
        public static void IgnoreCollisions(GameObject first, GameObject second, bool ignore = true)
        {
            // With either object null, nothing changes.
            if (first == null || second == null)
                return;

            Collider[] firstColliders = first.GetComponentsInChildren<Collider>();
            Collider[] secondColliders = second.GetComponentsInChildren<Collider>();

            for (int f_i = 0; f_i < firstColliders.Length; f_i++)
            {
                for (int s_i = 0; s_i < secondColliders.Length; s_i++)
                {
                    // A collider found in both sets is not paired with itself. Disabled colliders
                    // are skipped, so enabling them later leaves their collisions active.
                    if (firstColliders[f_i] != secondColliders[s_i] && firstColliders[f_i].enabled && secondColliders[s_i].enabled)
                        Physics.IgnoreCollision(firstColliders[f_i], secondColliders[s_i], ignore);
                }
            }
        }
    }
}
