/*
 * Fires _EventManagers.DecreasePetrol every 0.1 s and DistanceCalculation every frame.
 */
using UnityEngine;

public class _PlayerUIControler : MonoBehaviour 
{
   
	void Start()
	{
		InvokeRepeating("DecreasePetrol",0.001f,0.1f);
	}
	
	void Update()
	{

        _EventManagers.DistanceCalculation();
       
    }
	
	public void DecreasePetrol()
	{
		 _EventManagers.DecreasePetrol();
	}
}
