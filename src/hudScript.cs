/*
 * Holds the level-failed object and activates it on DisplayLevelFailed.
 */
using UnityEngine;

public class hudScript : MonoBehaviour {

	public GameObject levelFailed;

	public void DisplayLevelFailed () {
		levelFailed.SetActive (true);
	}
}
