/*
 * Loads a StartApp ad at start. When Escape (the Android back key) is released, the app quits
 * unless the ad wrapper reports that it handled the press.
 */
using StartApp;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class StartAppBackPlugin : MonoBehaviour
{
   
	void Start () 
	{	
		StartAppWrapper.loadAd ();

	}
	
	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (!(StartAppWrapper.onBackPressed(this.gameObject.name))) {
				exit ();
			}
		}

	}
	private void exit()
	{
		Application.Quit ();
	}
	
}
