using PathologicalGames;
using UnityEngine;

namespace EvriDor.Modules
{
    /// <summary>
    /// Base class of a collectable/specialty item
    /// </summary>
    public class YTDD_ItemObject : MonoBehaviour
    {
        public virtual void MoveInGround() { }
        public virtual void OnChildTriggerEnter() { }
        public virtual void OnChildCollisionEnter() { }
    }
}
