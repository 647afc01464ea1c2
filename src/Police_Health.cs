/*
 * Subtracts damage from health and, once health is spent, fires the death trigger once and shows
 * the level-failed HUD three seconds later.
 */
using UnityEngine;
using System.Collections;

public class Police_Health : MonoBehaviour {
	// Use this for initialization

	Animator anim;
	public float health;
	bool dead;
	public hudScript UIManager;
	void Start () {
		
		anim = GetComponent<Animator>();
		UIManager = GameObject.Find("Hud").GetComponent<hudScript> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void ApplyDamage (float val) {
		

		
		// This check runs before subtracting, so health 10 hit by 10 drops to 0 and death only
		// triggers on the next call.
		if (health <= 0.0f) {
			if (dead) return;
			dead = true;
			anim.SetTrigger ("death");
			StartCoroutine (Wait ());
			
		} else {
			health -= val;
			Debug.Log ("Hitting");
		}
	}

	IEnumerator Wait ()
	{
		yield return new WaitForSeconds (3f);
		UIManager.DisplayLevelFailed ();
	}
}
