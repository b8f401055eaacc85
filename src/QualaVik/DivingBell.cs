/*
 * Destroys any object entering its 2D trigger whose layer bit, 1 shifted by the layer index, is
 * set in destroyLayer.
 */
using UnityEngine;

namespace QualaVik
{
    public class DivingBell : MonoBehaviour
    {
        public LayerMask destroyLayer;

        private void OnTriggerEnter2D(Collider2D other)
        {
            if( ((1 << other.gameObject.layer) & destroyLayer) != 0)
            {
                Destroy(other.gameObject);
            }
        }
    }
}
