/*
 * Eases the camera so the target sits at viewport point (0.5, 0.7), centered horizontally and
 * above the middle, with SmoothDamp taking about dampTime seconds to settle.
 */
using UnityEngine;

public class SmoothFollow2D : MonoBehaviour
{
	public Transform target;
    public float dampTime = 0.15f;
    private Vector3 velocity = Vector3.zero;

	void Update()
	{
		if (target)
		{
			Vector3 point = camera.WorldToViewportPoint(target.position);
			Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.7f, point.z));
            Vector3 destination = transform.position + delta;
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
	}
}
