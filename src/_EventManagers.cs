/*
 * Static Action fields shared across scripts; callers such as _GameUIController invoke them
 * directly. A handler must therefore be assigned first, because invoking a null delegate throws
 * NullReferenceException.
 */
using UnityEngine;
using System;

public class _EventManagers : MonoBehaviour {

	

	public static Action DecreasePetrol; 
	public static Action AddPetrol; 
	public static Action DistanceCalculation;
	public static Action DecreaseHealth; 
	public static Action GamePaused; 
	public static Action GameOver; 
	public static Action Resume;
	public static Action Home;
	public static Action Restart;
	public static Action Play;
	public static Action MoreApps;
	public static Action RateUs;
	public static Action yes;
	public static Action no;
	public static Action Back;
	public static Action UnlockPressed;
	public static Action UnlockViaTroffy;
	public static Action UnlockViaCoins;
	public static Action CrossDialogue;

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		



	}
	
}
