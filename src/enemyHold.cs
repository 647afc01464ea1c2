using UnityEngine;

public class enemyHold : MonoBehaviour {

	private Animator anim;

	// Use this for initialization
	void Start () {

		// Requires an Animator on this same GameObject.
		anim = GetComponent<Animator> ();
		// Fired once only; the controller needs a "Hold" trigger parameter.
		anim.SetTrigger (  "Hold" );
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
