using UnityEngine;
using QualaVik;

/// <summary>
/// Subclasses supply all three moves. This class has no behaviour of its own.
/// </summary>
public abstract class PatrollingEnemy : MonoBehaviour
{
	/* This should actually be an interface, but this script is used to double check compliation. */
	public BackAndForthV2 backAndForth;
	public abstract void MoveLeft();
	public abstract void MoveRight();
	public abstract void LeavePatrol();
}
