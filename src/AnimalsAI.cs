/*
 * Holds only static fields, two counters and two flags, shared across scripts.
 */
using UnityEngine;

public class AnimalsAI : MonoBehaviour {

	public static int TargetShow;
	public static int TotalAnimals;
	public static bool isRunfalse;
	public static bool isWolfAttack;
}
