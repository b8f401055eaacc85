/*
 * When an object tagged Player enters this 2D trigger, loads the loading scene or plays this
 * object's particle system, as set in actionOnCollision. Other colliders are ignored.
 */
using UnityEngine;

public class MenuTriggers : MonoBehaviour {
	
	public enum Action
	{
		START_GAME,
		START_PARTICLES,
	}
	public Action actionOnCollision;

	void OnTriggerEnter2D(Collider2D other)
	{		
		switch(actionOnCollision)
		{
		case Action.START_GAME:
			if(other.gameObject.tag == "Player")
			{
				Application.LoadLevel("DJPO_LoadingScreen");
			}
			break;
		case Action.START_PARTICLES:
			if(other.gameObject.tag == "Player")
			{
				particleSystem.Play();
			}
			break;
		default:
			break;
		}
	}
}
