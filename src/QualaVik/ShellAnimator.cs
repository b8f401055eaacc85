/*
 * Empty component that adds no behavior of its own.
 */
using UnityEngine;

namespace QualaVik
{
	public class ShellAnimator : MonoBehaviour
	{

	}
}
