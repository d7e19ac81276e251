/*
 * Runs the in-game pause, game-over and scene navigation flow through one AudioSource. While
 * enabled it listens to _EventManagers events: it shows dialogues, switches music and button
 * sounds, shows interstitial ads and freezes or restores Time.timeScale. Awake hides the banner
 * and preloads the two interstitials that GamePaused and GameOver later show. At game over it
 * compares the run's distance with the stored best for the selected environment, then saves and
 * submits a new best. Restart, Home and VehicleSelection set timeScale back to 1 before loading a
 * scene, because timeScale keeps its value across scene loads and a paused or ended game leaves it
 * at 0.
 */
using UnityEngine;

public class _GameUIManagers : MonoBehaviour 
{
	
	public GameObject pausedDialogue;
	public GameObject gameOverDialogue;
    private AudioSource audioSource;
    public AudioClip buttonSound;
    public GameObject settingDialogue;
    public AudioClip gameFailSound;
    public AudioClip gamePauseSound;
    public AudioClip gameBgSound;
    public GameObject highScoreImage;

	/// <summary>
	/// Each subscription is removed in OnDisable, so the static events never call into a disabled
	/// or destroyed manager.
	/// </summary>
	void OnEnable()
	{
		_EventManagers.GamePaused+=GamePaused;
		_EventManagers.GameOver+=GameOver;
		_EventManagers.Restart+=Restart;
		_EventManagers.Resume+=Resume;
		_EventManagers.Home+=Home;
	}
   
	
	void OnDisable()
	{
		_EventManagers.GamePaused-=GamePaused;
		_EventManagers.GameOver-=GameOver;
		_EventManagers.Restart-=Restart;
		_EventManagers.Resume-=Resume;
		_EventManagers.Home-=Home;
	}
	
	void Awake()
	{

		MoPubAds.hideBanner();
		MoPubAds.loadAd(MoPubAds._interstitialOnPause);
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
	}
	
	void Start()
	{
		// Static flags keep their value when Restart reloads the scene, so the game-over flag is
		// cleared for the new run.
		Constants.gameOver=false;
        highScoreImage.SetActive(false);
        settingDialogue.SetActive(false);
        audioSource=GetComponent<AudioSource>();
        audioSource.clip=gameBgSound;
        audioSource.Play();
	}

    // Update is called once per frame
    void Update()
    {
        // Unity also reports the Android back button as Escape, so back pauses the game.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            GamePaused();
        }
    }
	
	void GamePaused()
	{
		pausedDialogue.SetActive(true);
		MoPubAds.showAd(MoPubAds._interstitialOnPause);
        // Stop halts the looping music and any one-shot already playing, so the button and pause
        // clips come after it.
        audioSource.Stop();
        audioSource.PlayOneShot(buttonSound);
        audioSource.PlayOneShot(gamePauseSound);
		// Freezes physics and scaled-time coroutines; the one-shot sounds above keep playing,
		// since audio does not follow timeScale.
		Time.timeScale=0;
	}
	
	void GameOver()
	{
        // Play restarts the source with the fail clip in place of the background music.
        audioSource.clip = gameFailSound;
        audioSource.Play();
		gameOverDialogue.SetActive(true);
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        Debug.Log(PlayerPrefs.GetInt(Constants.env1bestScore));
        // Each environment 1 to 3 has its own best-score key, and an unset key reads 0, so any
        // positive first run is a new best. For example, a stored 1200.5 and a distance of 1350
        // saves 1350, submits 1350 and shows the high-score image.
        if (Constants.selectedEnv == 1 &&  PlayerPrefs.GetFloat(Constants.env1bestScore) < Constants.distance)
            {
            Debug.Log(Constants.distance);
            PlayerPrefs.SetFloat(Constants.env1bestScore, Constants.distance);
            GooglePlugin.Instance.SubmitScore((int)Constants.distance);
            highScoreImage.SetActive(true);
        }
        if (Constants.selectedEnv == 2 && PlayerPrefs.GetFloat(Constants.env2bestScore) < Constants.distance)
        {

            PlayerPrefs.SetFloat(Constants.env2bestScore, Constants.distance);
            GooglePlugin.Instance.SubmitScore((int)Constants.distance);
            highScoreImage.SetActive(true);
        }
        if (Constants.selectedEnv == 3 && PlayerPrefs.GetFloat(Constants.env3bestScore) < Constants.distance)
        {

            PlayerPrefs.SetFloat(Constants.env3bestScore, Constants.distance);
            GooglePlugin.Instance.SubmitScore((int)Constants.distance);
            highScoreImage.SetActive(true);
        }


        

        // _PlayerUIManager reads gameOver in Update to stop draining fuel.
        Time.timeScale=0;
		Constants.gameOver=true;
	}
	
	void Restart()
	{
        audioSource.PlayOneShot(buttonSound);
        Time.timeScale=1;
		// Reloads the current scene by its build index.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void Resume()
	{
        // GamePaused stopped the music, so Resume starts it again from the beginning.
        audioSource.clip = gameBgSound;
        audioSource.Play();
        audioSource.PlayOneShot(buttonSound);
        Time.timeScale=1;
		pausedDialogue.SetActive(false);
	}
	void Home()
	{
        audioSource.PlayOneShot(buttonSound);
        Time.timeScale=1;
		Application.LoadLevel("MainMenu");
	}

    public void VehicleSelection()
    {
        audioSource.PlayOneShot(buttonSound);
        Time.timeScale = 1;
        Application.LoadLevel("VehicleSelection");
    }

    /// <summary>
    /// Freezes time like a pause, but it leaves the music running and shows no ad.
    /// </summary>
    public void Setting()
    {
        audioSource.PlayOneShot(buttonSound);
        settingDialogue.SetActive(true);
        Time.timeScale = 0;
    }

    public void PlayButtonSound()
    {
        audioSource.PlayOneShot(buttonSound);
        
    }
	
}
