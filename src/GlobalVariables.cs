/*
 * Shares one static advertisement time across scenes; MainMenuAction reads and changes it.
 */
using UnityEngine;

public class GlobalVariables : MonoBehaviour {
	public static float advertisementTime = 10.0f;
}
