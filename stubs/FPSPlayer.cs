// Stand-in for the first-person controller kit's player script, not this project's code: only the
// player's hit points, which GameManager reads.
using UnityEngine;

public class FPSPlayer : MonoBehaviour {

	public float hitPoints = 100f;
}
