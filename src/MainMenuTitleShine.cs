/*
 * Counts a random delay between the two limits down each frame and passes it to the Animator float
 * Shine. The negative value reaches the Animator for one frame before a new delay is drawn.
 */
using UnityEngine;
using QualaVik;

public class MainMenuTitleShine : MonoBehaviour {
	private float _timer = 0;
	public float intervalLowerLim = 0;
	public float intervalUpperLim = 0;
	private Animator anim;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		_timer = Random.Range(intervalLowerLim, intervalUpperLim);
	}
	void Update () 
	{
		_timer -= Time.deltaTime;
		anim.SetFloat("Shine", _timer);
		if(_timer<0)
		{
			_timer = Random.Range(intervalLowerLim, intervalUpperLim);
		}
	}
}
