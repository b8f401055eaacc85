/*
 * Destroys any object entering its 2D trigger whose layer bit is set in destroyLayer.
 */
using UnityEngine;

namespace QualaVik
{
    public class DepthCharge : MonoBehaviour
    {
        public LayerMask destroyLayer;
        void OnTriggerEnter2D(Collider2D other)
        { 
            if (((1 << other.gameObject.layer) & destroyLayer) != 0)
                Destroy(other.gameObject);
        }
    }
}
