/*
 * When any collider enters this trigger, sets the godTrans bool on the god object's Animator.
 */
using UnityEngine;

public class GodAnimator : MonoBehaviour {

	public GameObject god;
	Animator anim;

	void Start () {
		anim = god.GetComponent<Animator> ();
	}


	void OnTriggerEnter (Collider other) {

		print ("GOD TRANS");
		anim.SetBool ("godTrans", true);

	}
}
