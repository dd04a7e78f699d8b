using UnityEngine;

public class SetLevel : MonoBehaviour {

	//**** start the level's music when sound is on ****//
	public void SetLevels () {
		if (PlayerPrefs.GetInt ("sound") == 1) {
			AudioSource[] musix = GameObject.Find ("SoundController").GetComponent<SoundController> ().Musix;
			for (int i = 0; i < musix.Length; i++) {
				musix [i].Play ();
			}
		}
	}
}
