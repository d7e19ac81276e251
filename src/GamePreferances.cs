/*
 * Writes the starting save data to PlayerPrefs on first run. Car0 is unlocked and the other cars
 * locked, the player gets 200 coins, and trophies, bottles, best scores, achievements and the
 * control choice are set to zero. Environments 2 and 3 start locked. Only the presence of the car1
 * key gates this, so later Starts leave saved progress alone.
 */
using UnityEngine;

public class GamePreferances : MonoBehaviour
{

	// Use this for initialization
	void Start()
    {
        // Only car1 is checked, so a store that holds car1 but lacks any other key is left as it
        // is.
        if (!PlayerPrefs.HasKey(Constants.car1))
        {
            {
                PlayerPrefs.SetInt(Constants.car0, 1);  //this is default car
                PlayerPrefs.SetInt(Constants.car1, 0);
                PlayerPrefs.SetInt(Constants.car2, 0);
                PlayerPrefs.SetInt(Constants.car3, 0);
                PlayerPrefs.SetInt(Constants.car4, 0);

                PlayerPrefs.SetInt(Constants.totalWinTroffy, 0);
                // New players begin with 200 coins and no trophies.
                PlayerPrefs.SetInt(Constants.totalCoins, 200);

                PlayerPrefs.SetFloat(Constants.env1bestScore, 0);
                PlayerPrefs.SetFloat(Constants.env2bestScore, 0);
                PlayerPrefs.SetFloat(Constants.env3bestScore, 0);

                PlayerPrefs.SetInt(Constants.env2Unlock, 0);
                PlayerPrefs.SetInt(Constants.env3Unlock, 0);


                Debug.Log("set preferances ");

                PlayerPrefs.SetInt(Constants.totalBottles, 0);

				PlayerPrefs.SetInt(Constants.Achievement1, 0);
				PlayerPrefs.SetInt(Constants.Achievement2, 0);

				PlayerPrefs.SetInt(Constants.Achievement3, 0);
				PlayerPrefs.SetInt(Constants.Achievement4, 0);
				PlayerPrefs.SetInt(Constants.Achievement5, 0);
				PlayerPrefs.SetInt(Constants.Achievement6, 0);
				PlayerPrefs.SetInt(Constants.Achievement7, 0);
				PlayerPrefs.SetInt(Constants.Achievement8, 0);
				PlayerPrefs.SetInt(Constants.Achievement9, 0);
				PlayerPrefs.SetInt(Constants.Achievement10, 0);
				PlayerPrefs.SetInt(Constants.selectedControlls, 0);

			}
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
