using UnityEngine;

namespace HuHaiRaft
{
    public class SteeringForAlignment : Steering
    {
        public override Vector3 Force()
        {
            Vector3 vot = new Vector3(0.0f, 0.0f, 0.0f);
            int count = 0;
            foreach (var fish in GetComponent<Radar>().Neighbors)
            {
                if (fish != null)
                {
                    // 自己不能是自己的邻居咯
                    if (fish != gameObject)
                    {
                        vot += fish.transform.forward;
                        count++;
                    }
                }
            }

            if (count > 0)
            {
                vot /= count;
                vot -= transform.forward;
            }

            return vot;
        }
    }
}
