/*
 * Eases local position toward a fixed point while the right mouse button is held, and toward
 * another after release.
 */
using UnityEngine;

public class Aimdown : MonoBehaviour {

	private Vector3 newPos;

	public int aimSpeed;

	private void Awake(){
		// Until the button is first pressed, the target is the starting position, so nothing
		// moves.
		this.newPos = this.transform.localPosition;
	}

	void Update () {
		ElLerp();
	}

	void ElLerp(){
		Vector3 posA = new Vector3(0, -0.256f, 1.34f);
		Vector3 posB = new Vector3(0.77f, -0.65f, 2.5f);

		if(Input.GetMouseButtonDown(1))
		{
			this.newPos = posA;
		}
		if(Input.GetMouseButtonUp(1))
		{
			this.newPos = posB;
		}
		this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, this.newPos, Time.deltaTime * this.aimSpeed);
	}
}
