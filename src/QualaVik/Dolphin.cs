/*
 * Shows one of three child objects, left, right or center, to match the raw horizontal input each
 * frame. It also destroys objects entering its trigger whose layer is in destroyLayer.
 */
using UnityEngine;

namespace QualaVik
{
    public class Dolphin : MonoBehaviour
    {
        public LayerMask destroyLayer;
        public GameObject left, right, center;

        private void Start()
        {
            left.SetActive(false);
            right.SetActive(false);
            center.SetActive(false);
        }

        private void Update()
        {
            // All three are hidden first so that only the branch below leaves one active; input
            // within Approximately of zero counts as center.
            left.SetActive(false);
            right.SetActive(false);
            center.SetActive(false);

            float direction = Input.GetAxisRaw("Horizontal");
            if(Mathf.Approximately(direction, 0f))
            {
                center.SetActive(true);
            }
            else if(direction < 0f )
            {
                left.SetActive(true);
            }
            else
            {
                right.SetActive(true);
            }
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if( ((1 << other.gameObject.layer) & destroyLayer) != 0)
            {
                Destroy(other.gameObject);
            }
        }
    }
}
