/*
 * Handles the level selection buttons through static _EventManagers events, which it subscribes to
 * only while enabled. Play loads "Env" plus the selected number when that level is open. The
 * Unlock methods pay with trophies or coins held in PlayerPrefs and record env2 or env3 as open.
 */
using UnityEngine;

/// <summary>
/// Answers the level selection buttons that LevelSelectionUIController forwards through
/// _EventManagers: choosing, unlocking and playing an environment. env1 is always open.
/// </summary>
public class LevelSelectionUIManager : MonoBehaviour
{
	public GameObject unlockDialogue;

	void OnEnable()
	{
		_EventManagers.Play+=Play;
		_EventManagers.Back+=Back;
		_EventManagers.UnlockPressed+=UnlockPressed;
		_EventManagers.UnlockViaTroffy+=UnlockViaTroffy;
		_EventManagers.UnlockViaCoins+=UnlockViaCoins;
		_EventManagers.CrossDialogue+=CrossDialogue;
	}

	void OnDisable()
	{
		_EventManagers.Play-=Play;
		_EventManagers.Back-=Back;
		_EventManagers.UnlockPressed-=UnlockPressed;
		_EventManagers.UnlockViaTroffy-=UnlockViaTroffy;
		_EventManagers.UnlockViaCoins-=UnlockViaCoins;
		_EventManagers.CrossDialogue-=CrossDialogue;
	}

	void Start()
	{
		unlockDialogue.SetActive(false);
		SelectEnv(1);
	}

	public void SelectEnv(int env)
	{
		Constants.selectedEnv=env;
	}

	string UnlockKey()
	{
		// Any number other than 2 maps to env3's key; Unlocked never asks for env1's key because
		// env1 is always open.
		return Constants.selectedEnv==2 ? Constants.env2Unlock : Constants.env3Unlock;
	}

	bool Unlocked()
	{
		return Constants.selectedEnv==1 || PlayerPrefs.GetInt(UnlockKey())==1;
	}

	void Play()
	{
		if(Unlocked())
		{
			// The load happens at the start of the next frame.
			Application.LoadLevel("Env"+Constants.selectedEnv);
		}
		else
		{
			Debug.Log("env"+Constants.selectedEnv+" is locked");
		}
	}

	void Back()
	{
		Application.LoadLevel("VehicleSelection");
	}

	void UnlockPressed()
	{
		if(!Unlocked())
		{
			unlockDialogue.SetActive(true);
		}
	}

	// env2 costs 10 trophies or 2000 coins, env3 20 trophies or 4000 coins.
	void UnlockViaTroffy()
	{
		Unlock(Constants.totalWinTroffy, Constants.selectedEnv==2 ? 10 : 20);
	}

	void UnlockViaCoins()
	{
		Unlock(Constants.totalCoins, Constants.selectedEnv==2 ? 2000 : 4000);
	}

	void Unlock(string currencyKey, int price)
	{
		// With 2500 coins, env2 at 2000 leaves 500; with 1500 coins nothing changes and the dialog
		// stays open.
		if(!Unlocked() && price<=PlayerPrefs.GetInt(currencyKey))
		{
			PlayerPrefs.SetInt(UnlockKey(), 1);
			PlayerPrefs.SetInt(currencyKey, PlayerPrefs.GetInt(currencyKey)-price);
			unlockDialogue.SetActive(false);
		}
		else
		{
			Debug.Log("you can't unlock it");
		}
	}

	void CrossDialogue()
	{
		unlockDialogue.SetActive(false);
	}
}
