/*
 * Wolf eel enemy that faces a direction fixed by lookLeft, whichever way it moves, and leaves its
 * patrol by detaching and destroying the patrol object.
 */
using UnityEngine;

namespace QualaVik
{
public class WolfEel : PatrollingEnemy
{
	public bool lookLeft;

	public override void LeavePatrol()
	{
		// Detach from the box
		transform.parent = transform.parent.parent;

		// Destroy the parent
		Destroy(backAndForth.gameObject);
	}

	public override void MoveLeft()
	{
		if(lookLeft)
			transform.rotation = Quaternion.identity;
		else
			transform.rotation = Quaternion.Euler(0f, 180f, 0f);				
	}
	
	public override void MoveRight()
	{
		if(lookLeft)
			transform.rotation = Quaternion.identity;	
		else
			transform.rotation = Quaternion.Euler(0f, 180f, 0f);
	}

}
}
