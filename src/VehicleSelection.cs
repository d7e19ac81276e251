/*
 * Drives a car selection screen where left and right buttons step the index i through carModels
 * and carSpecs, keeping one model shown and storing the index in Constants.selectedCar. Each
 * frame, Update reads coin and trophy totals from PlayerPrefs, shows the buy button while the
 * shown car's key is 0, and sets its prices. Unlock opens a dialogue by playing its child's
 * animation forward, and CancelDialogue plays it backward before a coroutine hides every dialogue.
 * The buy methods set the car's key to 1 and subtract the price from the matching total.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class VehicleSelection : MonoBehaviour
{

    /// <summary>
    /// Reused for whichever dialogue animation is playing; each method reassigns it before use.
    /// </summary>
    public Animation anim;



	public GameObject notEnoughCashDialogue;

	public GameObject camera;
	public GameObject storeDialogue;
	public GameObject UnlockDialogue;
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject[] carModels;
	public GameObject[] carSpecs;
	public GameObject buyButton;
	public Text buyButtonCoinsText;
	public Text buyButtonTroffyText;
	public Text coinsText;
	public Text coinsTextUnlock;
	public Text troffyText;
	/// <summary>
	/// Prices for the shown car, written by Update only while that car is locked; they keep their
	/// last values otherwise.
	/// </summary>
	int requiredTroffy;
	int requiredCoins;



	public AudioClip carChangeSoundSound;
	public AudioClip buttonSound;

	private AudioSource audioSource;

	/// <summary>
	/// Index of the shown car; the arrow methods only move it within 0 to carModels.Length - 1.
	/// </summary>
	int i=0;
	/// <summary>
	/// PlayerPrefs key for the shown car, rebuilt by the arrow methods as "car" plus i.
	/// </summary>
	string car=Constants.car0;



	/// <summary>
	/// Index 0 has nothing to its left, so the left arrow starts hidden and the shared selected
	/// index is reset to match i.
	/// </summary>
	void Start () {
		notEnoughCashDialogue.SetActive(false);
		storeDialogue.SetActive (false);
		UnlockDialogue.SetActive (false);
		for(int i=0;i<carModels.Length;i++){
			carModels[i].SetActive(false);
		}
		carModels[0].SetActive (true);
		leftButton.SetActive (false);
		audioSource = GetComponent<AudioSource>();
		Constants.selectedCar=0;
	}
	

	void Update () {
		// PlayerPrefs.GetInt returns 0 for a key never set, so totals start at zero and an unset
		// car key counts as locked.
		coinsText.text= string.Empty+PlayerPrefs.GetInt(Constants.totalCoins)+" $";
	
		buyButtonCoinsText.text = string.Empty+requiredCoins;
		coinsTextUnlock.text = string.Empty+requiredCoins+" $";

		buyButtonTroffyText.text = string.Empty+requiredTroffy;
		troffyText.text = string.Empty+PlayerPrefs.GetInt (Constants.totalWinTroffy);

		// Prices come from i; for example, i == 3 gives 25 trophies and 5000 coins. Index 0 and
		// indices above 4 set nothing, so the previous prices remain.
		if (PlayerPrefs.GetInt (car) == 0) {
						buyButton.SetActive (true);

						if (i == 1) {
								requiredTroffy = 13;
								requiredCoins = 2500;
						}

						if (i == 2) {
								requiredTroffy = 19;
								requiredCoins = 3500;
						}

						if (i == 3) {
								requiredTroffy = 25;
								requiredCoins = 5000;
						}
						if (i == 4) {
								requiredTroffy = 40;
								requiredCoins = 8000;
						}

				} else {

						buyButton.SetActive (false);
				}
		}

	public void Back(){
		audioSource.PlayOneShot(buttonSound);
		Application.LoadLevel ("MainMenu");
	}

	public void Play(){
		audioSource.PlayOneShot(buttonSound);

		// Level selection loads only when the car's key equals 1.
		if(PlayerPrefs.GetInt(car)==1){
			Application.LoadLevel("LevelSelection");
		
		}else{
		
			Debug.Log("you can't play");
		}
		
	}

	public void LeftPressed(){
		audioSource.PlayOneShot(carChangeSoundSound);
		// The guard keeps i at 0 or above. The arrows are refreshed even when no move happens:
		// with five models, pressing left at i = 4 moves to 3 and shows both arrows.
		if (i > 0) {
			
			carSpecs[i].SetActive(false);
			carModels[i].SetActive(false);
			i--;
			carModels[i].SetActive(true);
			carSpecs[i].SetActive(true);
		}
		if (i == 0) {
			leftButton.SetActive (false);
		} else {
			rightButton.SetActive(true);
			leftButton.SetActive (true);
		}
		car = "car" + i;
		Constants.selectedCar = i;
	}

	public void RightPressed(){
			audioSource.PlayOneShot(carChangeSoundSound);
		// With five models the last index is 4, so reaching it hides the right arrow.
		if (i < carModels.Length-1) {
			carSpecs[i].SetActive(false);
			carModels[i].SetActive(false);
			i++;
			carModels[i].SetActive(true);
			carSpecs[i].SetActive(true);
		}
		if (i == carModels.Length-1) {
			rightButton.SetActive (false);
		} else {
			leftButton.SetActive(true);
			rightButton.SetActive (true);
		}
		car = "car" + i;
		Constants.selectedCar = i;
	}



	public void Unlock(){

		// The camera animation stays off while a dialogue is open; CancelDialogue or a successful
		// purchase turns it back on.
		camera.GetComponent<Animation> ().enabled = false;
		audioSource.PlayOneShot(buttonSound);
		// Only coins decide which dialogue opens; trophies are checked in BuyCarTroffy.
		if(requiredCoins<=PlayerPrefs.GetInt(Constants.totalCoins)){
			UnlockDialogue.SetActive (true);
			anim=UnlockDialogue.transform.GetChild(0).GetComponent<Animation>();
			
			// Speed is reset to 1 because closing leaves it at -1.
			anim["ScaleAnimGeneral"].speed=1;
			anim.Play("ScaleAnimGeneral");
		}else{
			
			notEnoughCashDialogue.SetActive (true);
			anim = notEnoughCashDialogue.transform.GetChild(0).GetComponent<Animation>();
			anim["ScaleAnimGeneral"].speed = 1;
			anim.Play("ScaleAnimGeneral");
		}

	}

	public void StoreOpen(){

		storeDialogue.SetActive (true);
		anim=storeDialogue.transform.GetChild(0).GetComponent<Animation>();
		anim["StoreAnim"].speed=1;
		anim.Play("StoreAnim");
	
	}

	public void CancelDialogue(){
			audioSource.PlayOneShot(buttonSound);
		if(UnlockDialogue.activeSelf){
			anim=UnlockDialogue.transform.GetChild(0).GetComponent<Animation>();
			// Jumping to the clip's end with speed -1 plays the opening animation backwards.
			anim["ScaleAnimGeneral"].time= anim["ScaleAnimGeneral"].length;
			anim["ScaleAnimGeneral"].speed=-1;
			anim.Play("ScaleAnimGeneral");		
		}
		
		if(storeDialogue.activeSelf){
			anim=storeDialogue.transform.GetChild(0).GetComponent<Animation>();
			
			anim["StoreAnim"].time= anim["StoreAnim"].length;
			anim["StoreAnim"].speed=-1;
			anim.Play("StoreAnim");

		}
		if(notEnoughCashDialogue.activeSelf){
			anim=notEnoughCashDialogue.transform.GetChild(0).GetComponent<Animation>();
			anim["ScaleAnimGeneral"].time= anim["ScaleAnimGeneral"].length;
			anim["ScaleAnimGeneral"].speed = -1;
			anim.Play("ScaleAnimGeneral");

		}

			camera.GetComponent<Animation> ().enabled = true;
			// The dialogues stay active until the coroutine's delay ends, so their reverse
			// animations can play first.
			StartCoroutine (waitForDialogueOff());
		


	}


	IEnumerator waitForDialogueOff(){
		yield return new WaitForSeconds (0.2f);
		UnlockDialogue.SetActive (false);
				
		storeDialogue.SetActive (false);
				
		notEnoughCashDialogue.SetActive (false);
		}


	public void BuyCarTroffy(){
		audioSource.PlayOneShot(buttonSound);

		Debug.Log ("requiredTroffy " + requiredTroffy);


		// On success, with 30 trophies and a price of 19, the trophy total drops to 11.
		if(requiredTroffy<=PlayerPrefs.GetInt(Constants.totalWinTroffy)){
			if(car==Constants.car1){
			
			PlayerPrefs.SetInt(Constants.car1,1);
		}
		
		if(car==Constants.car2){
			
			PlayerPrefs.SetInt(Constants.car2,1);
		}
		if(car==Constants.car3){
			
			PlayerPrefs.SetInt(Constants.car3,1);
		}
		if(car==Constants.car4){
			
			PlayerPrefs.SetInt(Constants.car4,1);
		}
			Debug.Log("you can buy it");
			UnlockDialogue.SetActive (false);
			camera.GetComponent<Animation> ().enabled = true;


			PlayerPrefs.SetInt(Constants.totalWinTroffy,PlayerPrefs.GetInt(Constants.totalWinTroffy)-requiredTroffy);
		
		}else{
			Debug.Log("you can't buy it");
		}


	}

	public void BuyCarCoins(){
		audioSource.PlayOneShot(buttonSound);
		// Same flow as BuyCarTroffy using coins; for example, 6000 coins minus a price of 5000
		// leaves 1000.
		if(requiredCoins<=PlayerPrefs.GetInt(Constants.totalCoins)){
			if(car==Constants.car1){
				
				PlayerPrefs.SetInt(Constants.car1,1);
			}
			
			if(car==Constants.car2){
				
				PlayerPrefs.SetInt(Constants.car2,1);
			}
			if(car==Constants.car3){
				
				PlayerPrefs.SetInt(Constants.car3,1);
			}
			if(car==Constants.car4){
				
				PlayerPrefs.SetInt(Constants.car4,1);
			}
			Debug.Log("you can buy it");
			UnlockDialogue.SetActive (false);
			camera.GetComponent<Animation> ().enabled = true;
			PlayerPrefs.SetInt(Constants.totalCoins,PlayerPrefs.GetInt(Constants.totalCoins)-requiredCoins);
			
		}else{
			Debug.Log("you can't buy it");
		}
		// This runs whether or not the purchase succeeded, reversing the unlock dialogue's
		// animation.
		anim=UnlockDialogue.transform.GetChild(0).GetComponent<Animation>();
		anim["ScaleAnimGeneral"].time= anim["ScaleAnimGeneral"].length;
		anim["ScaleAnimGeneral"].speed=-1;
		anim.Play("ScaleAnimGeneral");	
	}
}
