using UnityEngine;

public class Show_Ads : MonoBehaviour {

	public GameObject ADs_obj;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// OnEnable runs on every activation, so each opening of this screen shows an interstitial.
	/// </summary>
	void OnEnable () {
		ADs_obj.GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
