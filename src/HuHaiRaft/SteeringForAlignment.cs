/*
 * Computes an alignment steering force, which is the average facing of the Radar's neighbours
 * minus this object's own forward vector.
 */
using UnityEngine;

namespace HuHaiRaft
{
    public class SteeringForAlignment : Steering
    {
        public override Vector3 Force()
        {
            Vector3 force = new Vector3(0.0f, 0.0f, 0.0f);
            int count = 0;
            // Radar is looked up on every call. Null entries and this GameObject itself are not
            // counted.
            foreach (var neighbor in GetComponent<Radar>().Neighbors)
            {
                if (neighbor != null)
                {
                    // 自己不能是自己的邻居咯
                    if (neighbor != gameObject)
                    {
                        force += neighbor.transform.forward;
                        count++;
                    }
                }
            }

            if (count > 0)
            {
                // For example, neighbours facing (0,0,1) and (1,0,0) average to (0.5,0,0.5). With
                // an own forward of (0,0,1), the result is (0.5,0,-0.5). With no neighbours, the
                // force stays zero.
                force /= count;
                force -= transform.forward;
            }

            return force;
        }
    }
}
