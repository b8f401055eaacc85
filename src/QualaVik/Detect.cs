/*
 * Relays presence of objects on chosen layers: an entering 2D collider on a layer set in
 * activeIfOtherInThisLayer sends Activate(true) to signalThisToActivate, and leaving sends
 * Activate(false). A missing receiver is ignored.
 */
using UnityEngine;

namespace QualaVik
{
    public class Detect : MonoBehaviour
    {
        public GameObject signalThisToActivate;
        public LayerMask activeIfOtherInThisLayer;

        void OnTriggerEnter2D(Collider2D other)
        {
            if (((1 << other.gameObject.layer) & activeIfOtherInThisLayer) != 0)
                signalThisToActivate.SendMessage("Activate", true, SendMessageOptions.DontRequireReceiver);
        }
        void OnTriggerExit2D(Collider2D other)
        {
            if (((1 << other.gameObject.layer) & activeIfOtherInThisLayer) != 0)
                signalThisToActivate.SendMessage("Activate", false, SendMessageOptions.DontRequireReceiver);
        }

    }
}
