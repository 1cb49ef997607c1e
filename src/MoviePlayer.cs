/*
 * Plays movTexture on this renderer's material, hides the cursor, and loads scene 2 once elapsed
 * frame time reaches the movie's duration.
 */
using UnityEngine;

public class MoviePlayer : MonoBehaviour {

	public MovieTexture movTexture;
	float movieTimer;

	// Use this for initialization
	void Awake () 
	{
		GetComponent<Renderer>().material.mainTexture = movTexture;
		movTexture.Play ();
		Cursor.visible = false;
	}

	void Start(){
		print (movTexture.duration);
	}

	void Update(){
		movieTimer += Time.deltaTime;
		if (movieTimer >= movTexture.duration) {
			Application.LoadLevel (2);
		}
	}
}
