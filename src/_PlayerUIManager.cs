/*
 * Tracks the run's fuel, health, distance, trophies and achievements and shows them in the HUD.
 * While enabled it handles four _EventManagers events. The 0.1-second DecreasePetrol tick checks
 * for an empty tank, and AddPetrol refills by 30. DistanceCalculation runs each frame, measures
 * the straight-line distance from startPoint and awards trophies and achievements. DecreaseHealth
 * removes 2 points. Update drains the fuel slider each frame and refreshes the best-distance and
 * trophy text. The distance in metres goes to Constants.distance, which the game-over handler
 * compares with the stored best.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
public class _PlayerUIManager : MonoBehaviour
{
    /// <summary>
    /// Shows metres left to a 5000 m speed goal: 5000 minus the longest saved stretch at 80 km/h or
    /// more.
    /// </summary>
    public Slider achSlider;

    private int levelBaseEarnedTrophies;
    public Text levelDistanceText;
    public Text levelsWinTrophyText;

	int distanceInMeter;

    public Text achievementDistanceText;
    public GameObject achievementDistanceImage;
    /// <summary>
    /// Straight-line metres covered since speed last rose to 80 km/h.
    /// </summary>
    private int achievementDistance;
    /// <summary>
    /// Moved onto the car when a fast stretch begins; its position is that stretch's start.
    /// </summary>
    public GameObject achievementDistanceGameObject;
    /// <summary>
    /// True during a fast stretch, so the marker is placed once per stretch.
    /// </summary>
    private bool achievementDistanceReset;

    public RCC_DashboardInputs dashboardInput;
	public RCC_UIDashboardDisplay dashboardUI;

    public Slider PetrolSlider;
    public Text petrolPercentageText;

    public GameObject carController;
    public Text distanceText;
    public Transform startPoint;
    public Slider healthSprite;
    public GameObject wrongwayText;
    public Text bestDistanceText;
    public Text totalTroffyText;

    private float meters;
    private float distance;
    private float startTime;

    /// <summary>
    /// Farthest rounded distance reached this run, in km, used to detect driving backwards.
    /// </summary>
    private float farthestDistance;


    /// <summary>
    /// Blocks repeat trophies while the car is still inside a mark's 0.5 m window.
    /// </summary>
    private bool once;

    public GameObject animatedTroffyImage;

    public GameObject troffyParticles;

    /// <summary>
    /// Set once the back wall is placed, and cleared when the car reaches a new farthest point.
    /// </summary>
    private bool onceWall;


    public AudioClip trophySound;
    public AudioClip achievementSound;
    public AudioSource audiosource;

    float petrolPercentage;

    private void OnEnable()
    {
        _EventManagers.DecreasePetrol += DecreasePetrol;
        _EventManagers.AddPetrol += AddPetrol;
        _EventManagers.DistanceCalculation += DistanceCalculation;
        _EventManagers.DecreaseHealth += DecreaseHealth;
    }
    private void OnDisable()
    {
        _EventManagers.DecreasePetrol -= DecreasePetrol;
        _EventManagers.AddPetrol -= AddPetrol;
        _EventManagers.DistanceCalculation -= DistanceCalculation;
        _EventManagers.DecreaseHealth -= DecreaseHealth;
    }
    void Start()
    {
        achSlider.value = 5000 - PlayerPrefs.GetInt("achDist");
        // Static flags survive a scene reload, so they are reset for the new run.
        Constants.gameOver = false;
        Constants.petrolFinish = false;
        // Slider.value is clamped to the slider's minimum and maximum, so draining stops at the
        // minimum and refills stop at the maximum.
        PetrolSlider.value = Constants.petrolMaxValue;
        healthSprite.value = Constants.playerHealth;
    }

    void Update()
    {
        levelsWinTrophyText.text = "" + levelBaseEarnedTrophies;
        // Drains only after the race button sets racePressed, and only until the fuel runs out or
        // the game ends.
        if (!Constants.petrolFinish && !Constants.gameOver && Constants.racePressed)
        {
            // The drain is per frame, so it depends on frame rate: at 60 fps it is 1.2 units per
            // second. It is scaled by the time scale, so it stops while the game is paused.
            PetrolSlider.value = PetrolSlider.value - 0.02f * Time.timeScale;
           
            // For example, 73.4567 is shown as 73.46.
            petrolPercentage = (float)Math.Round(PetrolSlider.value, 2);
            petrolPercentageText.text = "" + petrolPercentage;
        }
        // The best distance is shown truncated to whole metres; an environment other than 1 to 3
        // leaves the text as it is.
        if (Constants.selectedEnv==1)
        {
            bestDistanceText.text = "" + (int)PlayerPrefs.GetFloat(Constants.env1bestScore);
           
        }
        if(Constants.selectedEnv==2)
        {
            bestDistanceText.text = "" + (int)PlayerPrefs.GetFloat(Constants.env2bestScore);
           
        }
        if(Constants.selectedEnv==3)
        {
            bestDistanceText.text = "" + (int)PlayerPrefs.GetFloat(Constants.env3bestScore);
          
        }

        totalTroffyText.text = "" + PlayerPrefs.GetInt(Constants.totalWinTroffy);
    }


    void DecreasePetrol()
    {

        // Starts a 6-second grace period once per empty tank. A refill in that time clears
        // petrolFinish, and the coroutine then ends without a game over.
        if (PetrolSlider.value <= 0 && !Constants.petrolFinish)
        {
            Constants.petrolFinish = true;
            Debug.Log("Petrol finished");
            StartCoroutine(PetrolFinishGameOver());
        }
    }

    void AddPetrol()
    {
        // Tests Constants.petrolMaxValue, not the slider's current value.
        if (Constants.petrolMaxValue < 100)
        {
            PetrolSlider.value = PetrolSlider.value + 30;
            Constants.petrolFinish = false;
        }
    }
    IEnumerator PetrolFinishGameOver()
    {
        // Scaled time, so a pause extends the grace period.
        yield return new WaitForSeconds(6f);
        if (Constants.petrolFinish)
        {
            _EventManagers.GameOver();
        }

    }

    IEnumerator waitforAnim()
    {
        yield return new WaitForSeconds(1f);
        animatedTroffyImage.SetActive(false);
        troffyParticles.SetActive(false);
        once = false;
    }



    void DistanceCalculation()
    {
        // Straight-line distance, not path length. For example, 2345.678 m gives distanceInMeter
        // 2345 and a distance of 2.35 km after rounding.
        meters = Vector3.Distance(carController.transform.position, startPoint.position);
        distance = meters / 1000f;

        distanceInMeter = (int)meters;
        

		distance=(float)Math.Round(distance,2);
        distanceText.text = "" + distanceInMeter;

        levelDistanceText.text =  "" + distanceInMeter;
        
        // Because distance is rounded to 0.01 km, reversing only counts once it rounds lower, for
        // example from 2.35 to 2.34. The first such drop moves the object named BackWall 10 units
        // lower on world z than the car and shows the warning.
        if (distance>=farthestDistance)
        {
            farthestDistance = distance;
            wrongwayText.SetActive(false);
            onceWall = false;

        }
        else if(distance-0.1f<farthestDistance && !onceWall)
        {
            onceWall = true;
            GameObject.Find("BackWall").transform.position= new Vector3(carController.transform.position.x, carController.transform.position.y, carController.transform.position.z-10);
            wrongwayText.SetActive(true);
        }

        // A trophy is given near every 1000 m mark, e.g. between 2000 and 2000.5 m, once for each
        // mark passed and not at the start; once blocks repeats until waitforAnim clears it a
        // second later.
        if ((int)(meters / 1000) > levelBaseEarnedTrophies && meters % 1000 < 0.5f && !once)
        {
            once = true;
            StartCoroutine(waitforAnim());
            Debug.Log(meters);
            animatedTroffyImage.SetActive(true);
            troffyParticles.SetActive(true);
            PlayerPrefs.SetInt(Constants.totalWinTroffy, PlayerPrefs.GetInt(Constants.totalWinTroffy)+1);
            audiosource.PlayOneShot(trophySound);
            // Counts marks passed this run, so backing up and crossing the same 1000 m mark again
            // gives no second trophy.
            levelBaseEarnedTrophies++;
            levelsWinTrophyText.text = "" + levelBaseEarnedTrophies;

        }
        // Built from the rounded km, so it moves in 10 m steps; for example, 2345.678 m stores
        // about 2350.
        Constants.distance = distance * 1000;
        CheckAchievements();
        
    }

    void CheckAchievements()
    {
        // Distances here are in km, so 0.1 is 100 m. Each achievement checks its saved flag, so it
        // unlocks once across all runs.
        if (distance>=0.1f && PlayerPrefs.GetInt(Constants.Achievement1)==0)
        {
            PlayerPrefs.SetInt(Constants.Achievement1, 1);
            GooglePlugin.Instance.unlockAchievement1();
            audiosource.PlayOneShot(achievementSound);
        }
        

        if (distance>=21.196f && PlayerPrefs.GetInt(Constants.Achievement3)==0)
        {
            PlayerPrefs.SetInt(Constants.Achievement3, 1);
            GooglePlugin.Instance.unlockAchievement3();
            audiosource.PlayOneShot(achievementSound);
        }


        //10 KM
        if (distance>=10 && PlayerPrefs.GetInt(Constants.Achievement4)==0)
        {
            PlayerPrefs.SetInt(Constants.Achievement4, 1);
            GooglePlugin.Instance.unlockAchievement4();
            audiosource.PlayOneShot(achievementSound);
        }

        //5 KM
        if (distance>=5 && PlayerPrefs.GetInt(Constants.Achievement6)==0)
        {
            PlayerPrefs.SetInt(Constants.Achievement6, 1);
            GooglePlugin.Instance.unlockAchievement6();
            audiosource.PlayOneShot(achievementSound);
        }

        // Needs health still at its starting value, meaning no hits, once 1 km is reached.
        if (distance>=1 && healthSprite.value==Constants.playerHealth && PlayerPrefs.GetInt(Constants.Achievement8)==0)
        {
            PlayerPrefs.SetInt(Constants.Achievement8, 1);
            GooglePlugin.Instance.unlockAchievement8();
            audiosource.PlayOneShot(achievementSound);
        }

        //10 fuel bottles
        if (distance>=2 && Constants.totalFuelBottles==10 && PlayerPrefs.GetInt(Constants.Achievement9)==0)
        {
            PlayerPrefs.SetInt(Constants.Achievement9, 1);
            GooglePlugin.Instance.unlockAchievement9();
            audiosource.PlayOneShot(achievementSound);
        }





        // Only the longest stretch ever at 80 km/h or more is saved. For example, stretches of
        // 1800 m and then 2100 m save 2100, the slider shows 2900 and the 2 km achievement
        // unlocks. Dropping below 80 clears the flag, so the next stretch is measured from a new
        // marker.
        if (dashboardInput.KMH >= 80)
        {
           
            dashboardUI.KMHLabel.color = Color.green;
			dashboardUI.KMHLabel.fontSize=60;
            achievementDistanceText.gameObject.SetActive(true);
            achievementDistanceImage.SetActive(true);
            if (!achievementDistanceReset)
            {
                achievementDistanceReset = true;
                achievementDistanceGameObject.transform.position = carController.transform.position;
            }
            // Straight-line distance from the marker, truncated to whole metres.
            achievementDistance = (int)Vector3.Distance(carController.transform.position, achievementDistanceGameObject.transform.position);
            if(achievementDistance>PlayerPrefs.GetInt("achDist"))
            {
                PlayerPrefs.SetInt("achDist", achievementDistance);
            }

            achSlider.value = 5000 - PlayerPrefs.GetInt("achDist");

            //5KM speeding
            if (PlayerPrefs.GetInt("achDist")>=5000 && PlayerPrefs.GetInt(Constants.Achievement10)==0)
            {
                PlayerPrefs.SetInt(Constants.Achievement10, 1);
                GooglePlugin.Instance.unlockAchievement10();
                audiosource.PlayOneShot(achievementSound);
            }

            //2 KM speedy
            if (PlayerPrefs.GetInt("achDist")>=2000 && PlayerPrefs.GetInt(Constants.Achievement5)==0)
            {
                PlayerPrefs.SetInt(Constants.Achievement5, 1);
                GooglePlugin.Instance.unlockAchievement5();
                audiosource.PlayOneShot(achievementSound);
            }


        }
		else
		{
            dashboardUI.KMHLabel.color = Color.white;
			dashboardUI.KMHLabel.fontSize=40;
            achievementDistanceReset = false;
            achievementDistanceText.gameObject.SetActive(false);
		}
    }









    void DecreaseHealth()
    {
        // Game over fires only when the value lands exactly on 0; for example, starting from 10 it
        // takes five hits.
        healthSprite.value -= 2;
        if (healthSprite.value == 0)
        {
            Debug.Log(healthSprite);
            _EventManagers.GameOver();
        }
    }
}
