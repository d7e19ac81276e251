/*
 * Reacts to the player car's trigger contacts by tag. Traffic cars and hurdles cost health and
 * turn off the car's box collider for 5 seconds. Petrol bottles add fuel, coins, bottle counts and
 * bottle achievements. A dead trigger ends the game. Coroutines undo each timed effect later, and
 * a repeating invoke animates a popup counter from 0 to 100 per bottle. Saved coin and bottle
 * totals live in PlayerPrefs, while this run's coins sit in levelBaseEarnedCoins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class _PlayerCarTriggers : MonoBehaviour 
{
	public GameObject healthAnimImage;
    public Text levelsWinCoinsText;
	
	 public GameObject carCam;

    public AudioSource audiosource;
    public AudioClip sparkleSound;
    public AudioClip achievementsound;

    /// <summary>
    /// Popup counter value, stepped from 0 to 100 after each pickup.
    /// </summary>
    private int coinScore;
    /// <summary>
    /// Coins earned this run, 100 per bottle.
    /// </summary>
    private int levelBaseEarnedCoins;
    public GameObject coinsCounterBg;
    public Text coinsCounterText;

    GameObject particles;
	
	void Start()
	{
		healthAnimImage.SetActive(false);
        Constants.totalFuelBottles = 0;
        // The pickup particles must be the camera's first child.
        particles =carCam.transform.GetChild(0).transform.gameObject;
        particles.SetActive(false);
    }

    void Update()
    {
        // Rewrites the coin text every frame, so it always ends up showing levelBaseEarnedCoins.
        levelsWinCoinsText.text = "" + levelBaseEarnedCoins;
    }
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag=="TrafficCar")
		{
			StartCoroutine(waitforEnable());
			healthAnimImage.SetActive(true);
			// With the collider off, no further hit counts until waitforEnable turns it back on 5
			// seconds later.
			GetComponent<BoxCollider>().enabled=false;
			Debug.Log("hurdle ");
			_EventManagers.DecreaseHealth();
		}

        if(other.tag == "Petrol")
        {

            coinScore = 0;
            coinsCounterBg.SetActive(true);
            // CancelInvoke without arguments stops every invoke on this component, so a counter
            // still running from an earlier bottle restarts at 0. It then ticks every 0.02 s after
            // 0.1 s and reaches 100 in about 2 seconds.
            CancelInvoke();
            InvokeRepeating("ShowCoinCounter", 0.1f, 0.02f);
            levelBaseEarnedCoins = levelBaseEarnedCoins+100;
            levelsWinCoinsText.text = "" + (levelBaseEarnedCoins + 100);
            _EventManagers.AddPetrol();
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            PlayerPrefs.SetInt(Constants.totalCoins, PlayerPrefs.GetInt(Constants.totalCoins) + 100);
            PlayerPrefs.SetInt(Constants.totalBottles, PlayerPrefs.GetInt(Constants.totalBottles) + 1);
            Constants.totalFuelBottles++;
            // The thresholds use the saved total across all runs, 200 and 5000 bottles. Setting
            // the flag key to 1 means each achievement unlocks once.
            if (PlayerPrefs.GetInt(Constants.totalBottles) >= 200 && PlayerPrefs.GetInt(Constants.Achievement2) == 0)
            {
                PlayerPrefs.SetInt(Constants.Achievement2, 1);
                GooglePlugin.Instance.unlockAchievement2();
                audiosource.PlayOneShot(achievementsound);
            }
            if (PlayerPrefs.GetInt(Constants.totalBottles) >= 5000 && PlayerPrefs.GetInt(Constants.Achievement7) == 0)
            {
                PlayerPrefs.SetInt(Constants.Achievement7, 1);
                GooglePlugin.Instance.unlockAchievement7();
                audiosource.PlayOneShot(achievementsound);
            }

            audiosource.PlayOneShot(sparkleSound);
            // The bottle is hidden rather than destroyed, and the coroutine reactivates it and its
            // collider after 15 seconds.
            StartCoroutine(waitforPetrolActive(other.gameObject));
            other.gameObject.SetActive(false);
            particles.SetActive(true);
            // Each pickup's coroutine turns the particles off 3 seconds after that pickup, so an
            // earlier pickup's timer can cut a later burst short.
            StartCoroutine(waitforParticlesOff());
            
        }
		
		if(other.tag=="DeadTrigger")
		{
			carCam.GetComponent<RCCCarCamera>().playerCar=null;
			_EventManagers.GameOver();
		}

        // Handled the same way as a traffic car.
        if (other.tag == "Hurdle")
        {
            StartCoroutine(waitforEnable());
            GetComponent<BoxCollider>().enabled = false;
            Debug.Log("hurdle ");
            _EventManagers.DecreaseHealth();
            healthAnimImage.SetActive(true);
        }
    }
	
    IEnumerator waitforParticlesOff()
    {
        yield return new WaitForSeconds(3f);
        particles.SetActive(false);
    }
    IEnumerator waitforEnable()
	{
		yield return new WaitForSeconds(5f);
		healthAnimImage.SetActive(false);
		GetComponent<BoxCollider>().enabled=true;
		
	}

    IEnumerator waitforPetrolActive(GameObject petrolBottle)
    {
        // WaitForSeconds uses scaled time, so a pause at timeScale 0 stretches this delay and the
        // others.
        yield return new WaitForSeconds(15f);
        petrolBottle.SetActive(true);
        petrolBottle.GetComponent<BoxCollider>().enabled = true;
    }

    void ShowCoinCounter()
    {
        // Runs 100 times. On the next call it hides the popup and cancels the repeat.
        if(coinScore<100)
        {
            coinScore++;
            coinsCounterText.text = "" + coinScore;
        }
        else
        {
            coinsCounterBg.SetActive(false);
            CancelInvoke();
        }
        
    }
}
