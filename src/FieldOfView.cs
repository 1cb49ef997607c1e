/*
 * Eases the attached Camera's field of view toward posA while the right mouse button is held, and
 * back to posB after release.
 */
using UnityEngine;

public class FieldOfView : MonoBehaviour {

	public float zoomSpeed;

	private float newFOV;
	public float posA = 30.0f;
	public float posB = 60.0f;

	// Use this for initialization
	void Start () 
	{
		newFOV = posB;
	}
	
	// Update is called once per frame
	void Update () 
	{
		TheLerp ();
	}

	void TheLerp()
	{
		if (Input.GetMouseButtonDown (1)) 
		{
			newFOV = posA;
		}
		if (Input.GetMouseButtonUp (1)) 
		{
			newFOV = posB;
		}
		// Needs a Camera on this object; Lerp clamps the factor, so a large zoomSpeed snaps
		// straight to the target.
		GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, newFOV, Time.deltaTime * zoomSpeed);
	}
}
