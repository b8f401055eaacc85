/*
 * Destroys its own game object once the time summed since its first frame exceeds timeToDestroy
 * seconds.
 */
using UnityEngine;

public class DestroyTimer : MonoBehaviour
{
    public float timeToDestroy;
    private float elapsedTime;

	void Start () {
	
	}
	
	void Update () { 
	    elapsedTime += Time.deltaTime;

        if (elapsedTime >  timeToDestroy)
        {
            Destroy(this.gameObject);
        }



	}
}
