// Stand-in for the mobile ads plug-in's script, an ad service: it shows no ad and says so.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {

	public void ShowInterstitial () {
		Debug.Log ("ad: interstitial shown");
	}
}
