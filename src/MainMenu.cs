/*
 * Fades FadeImg out on load, then fades it back to opaque after Play is clicked and loads scene 1;
 * Quit and Info buttons act at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public RawImage FadeImg;
	public float fadeSpeed;

	bool isClick;
	public bool sceneStarting = true;

	// Use this for initialization
	void Start () {
		// Frees the cursor so the menu buttons can be clicked.
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (sceneStarting) 
		{
			//Fade In
			Color colorChange = FadeImg.color;
			colorChange.a -= Time.deltaTime * fadeSpeed;
			FadeImg.color = colorChange;

			// Stops at 0.05 rather than zero; clearing and disabling the image ends the fade-in
			// for good.
			if (FadeImg.color.a <= 0.05f) 
			{
				FadeImg.color = Color.clear;
				FadeImg.enabled = false;
				sceneStarting = false;
			}
		}

		// A Play click during the fade-in waits until it finishes; once alpha reaches 1, the load
		// call repeats every frame until the scene changes.
		if (!sceneStarting && isClick) 
		{
			//Fade Out
			FadeImg.enabled = true;
			Color colorChange = FadeImg.color;
			colorChange.a += Time.deltaTime * fadeSpeed;
			FadeImg.color = colorChange;

			if (FadeImg.color.a >= 1.0f) 
			{
				Application.LoadLevel (1);
			}
		}
	}

	public void OnClickQuit(){
		Debug.Log ("I Fucking Quit");
		Application.Quit();
	}

	public void OnClickPlay(){
		Debug.Log ("Let's Do This, Dana. Fuck you.");
		isClick = true;

	}

	public void OnClickInfo(){
		Application.LoadLevel (3);
	}
}
