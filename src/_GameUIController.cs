/*
 * Forwards pause, restart, resume and home button presses to the matching static actions in
 * _EventManagers.
 */
using UnityEngine;

public class _GameUIController : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
	
	}

	public void GamePaused(){
		_EventManagers.GamePaused();
	}

	public void Restart(){
		_EventManagers.Restart ();
	}

	public void Resume(){
		_EventManagers.Resume ();
	}

	public void Home(){
		_EventManagers.Home ();
	}
}
