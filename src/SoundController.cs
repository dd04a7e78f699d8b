using UnityEngine;

public class SoundController : MonoBehaviour {

	//**** the level's music, set in the scene ****//
	public AudioSource[] Musix;
}
