using UnityEngine;

public class tyreRotation : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{ if(!transform.GetComponentInParent<SWS.splineMove>().st)
			{
				 // Turns at 150 degrees per second while the parent splineMove's st flag is false.
				 transform.Rotate(Vector3.right*Time.deltaTime*150);
			}
	}
}
