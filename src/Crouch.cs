/*
 * Eases local position toward crouchPosB while Left Control is held, and back to crouchPosA on
 * release unless Raycasting reports the player inside the shrine trigger.
 */
using UnityEngine;

public class Crouch : MonoBehaviour {

	public Vector3 crouchPosA;
	public Vector3 crouchPosB;

	private Vector3 newCrouch;

	public float zoomSpeed;

	// Use this for initialization
	void Start () {
		newCrouch = crouchPosA;
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.LeftControl)){
			newCrouch = crouchPosB;
		}
		// Releasing inside the trigger leaves the crouched target in place until a later release
		// outside it.
		if(Input.GetKeyUp(KeyCode.LeftControl) && Raycasting.instance.inTheTrigger == false){
			newCrouch = crouchPosA;
		}

		transform.localPosition = Vector3.Lerp (transform.localPosition, newCrouch, Time.deltaTime * zoomSpeed);
	}
}
