/*
 * Passes each level-selection UI action straight to the same-named static call on _EventManagers,
 * keeping no state or logic of its own.
 */
using UnityEngine;

public class LevelSelectionUIController : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Play()
	{
		_EventManagers.Play ();
	}
	public void Back()
	{
		_EventManagers.Back ();
	}
	public void UnlockPressed()
	{
		_EventManagers.UnlockPressed ();
	}
	public void UnlockViaTroffy()
	{
		_EventManagers.UnlockViaTroffy ();
	}
	public void UnlockViaCoins()
	{
		_EventManagers.UnlockViaCoins ();
	}
	public void CrossDialogue()
	{
		_EventManagers.CrossDialogue ();
	}
}
