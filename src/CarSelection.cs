using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Shared flag stays true from press until PointerUp clears it.
    /// </summary>
    public void PointerDown()
    {
        Constants.pointerDown = true;
    }
    public void PointerUp()
    {
        Constants.pointerDown = false;
    }


}
