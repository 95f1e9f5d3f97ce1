/*
 * Three static flags, which the tests set to check the muting scripts.
 */
using UnityEngine;

public class GUIControls : MonoBehaviour {

	public static bool IsPaused;
	public static bool IsMC;
	public static bool IsMF;
}
