using UnityEngine;
using UnityEngine.UI;
public class Health : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        // Resets shared health to 1 whenever an instance of this starts.
        Constants.playerHealth = 1;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
