/*
 * Starts the race from a button. Controls stay hidden until the first press. Each press finds the
 * Player's Flamethrower and NitroGroup children, shows them and plays the flame particles, shows
 * the controls and sets Constants.racePressed, which lets fuel start draining. Releasing the
 * button, or 3 seconds after the latest press, hides both effects.
 */
using UnityEngine;
using System.Collections;

public class fireParticlesPlay : MonoBehaviour 
{
	public GameObject fireParticles;
    public GameObject fireParticles1;
    ParticleSystem p;
    public GameObject controls;
    
	

    void Start()
    {
        controls.SetActive(false);
        // The static flag keeps its value across a scene reload, so fuel drain waits for a new
        // press.
        Constants.racePressed = false;

    }

    void Update()
    {

    }

    public void ButtonPress()
	{

        fireParticles = GameObject.FindGameObjectWithTag("Player").transform.FindChild("Flamethrower").gameObject;
        fireParticles1 = GameObject.FindGameObjectWithTag("Player").transform.FindChild("NitroGroup").gameObject;
        // The particle system sits on Flamethrower's first child.
        p = fireParticles.transform.GetChild(0).transform.GetComponent<ParticleSystem>();
        controls.SetActive(true);
        Constants.racePressed = true;
		fireParticles.SetActive(true);
        fireParticles1.SetActive(true);
        p.Play();
        // The flames are switched off 3 seconds after the latest press even if ButtonUp never
        // comes.
        StopAllCoroutines();
        StartCoroutine(waitforFireOff());
	}
	
	/// <summary>
	/// Hides the objects found by the latest press; before any press, the fields hold whatever the
	/// inspector assigned.
	/// </summary>
	public void ButtonUp()
	{
		fireParticles.SetActive(false);
        fireParticles1.SetActive(false);
    }
	
	 IEnumerator waitforFireOff()
	{
		yield return new WaitForSeconds(3f);
		fireParticles.SetActive(false);
        fireParticles1.SetActive(false);
    }
}
