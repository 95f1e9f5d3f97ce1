/*
 * One static flag, which the host and tests set to make animals react.
 */
using UnityEngine;

public class WeaponBehavior : MonoBehaviour {

	public static bool AnimalAttack;
}
