using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class PleaseWork : MonoBehaviour {
	
	[Header ("Image Faders")]
	public RawImage FadeImg;
	public RawImage FadeImgWhite;

	[Header ("Fade Speeds")]
	public float fadeSpeed;
	public float punchCut;

	[Header ("Fade Pause Timer")]
	float fadePauseTimer;
	bool runTimer;

	[Header ("Audio Snapshots and Fade Speed")]
	public AudioMixerSnapshot START;
	public AudioMixerSnapshot END;
	public bool sceneStarting = true;
	public float FadetoEND = 5.0f;

	// Use this for initialization 
	void Start () {
		//Start with the default values
		START.TransitionTo (0.1f);
		FadeImgWhite.enabled = false;

	}
	
	// Update is called once per frame
	void Update () {
		// Runs only after EndSceneGod has set runTimer.
		if (runTimer == true) {
			fadePauseTimer += Time.deltaTime;
		}
	}

	void FixedUpdate()
	{
		if (sceneStarting) {
			//Scene fade in goes here
			Color colorChange = FadeImg.color;
			colorChange.a -= Time.deltaTime * fadeSpeed;
			FadeImg.color = colorChange;

			if (FadeImg.color.a <= 0.05f) 
			{
				FadeImg.color = Color.clear;
				FadeImg.enabled = false;
				sceneStarting = false;
			}
		}
	}

	/// <summary>
	/// The SceneNumber argument is never used; scene 1 always loads from PunchCut.
	/// </summary>
	public void EndSceneGun(int SceneNumber){
		//Crossfade to a new state
		END.TransitionTo (FadetoEND);
		Invoke("PunchCut", 3.25f);
	}


	/// <summary>
	/// Called repeatedly while lose stays set: each call grows punchCut by 1%, then by 10 per call
	/// once it reaches 0.8, and loads at 5000.
	/// </summary>
	public void PunchCut(){
		FadeImg.enabled = true;
		Color colorChange = FadeImg.color;
		punchCut *= 1.01f;
		if (punchCut >= 0.8) {
			punchCut += 10.0f;
		}
		colorChange.a += Time.deltaTime * punchCut;
		FadeImg.color = colorChange;

		print (punchCut);

		if (punchCut >= 5000.0f) {
			Application.LoadLevel (1);
		}
	}

	//End animation, then load Main Menu after timer
	public void EndSceneGod(int SceneNumber){
		//Crossfade to a new state
		END.TransitionTo (FadetoEND);

		runTimer = true;

		//Then, fade to black from GoodEnd
		FadeImg.enabled = true;
		FadeImg.color = Color.black;
		// Needs repeated calls while win stays set, so the timer started above can reach 3
		// seconds.
		if (fadePauseTimer >= 3.0f) {
			Application.LoadLevel (SceneNumber);
		}
	}

	/// <summary>
	/// Called every frame while the shrine condition holds; alpha is not clamped, so it keeps
	/// rising until it reaches 4.
	/// </summary>
	public void EndSceneShrine(int SceneNumber){
		FadeImgWhite.enabled = true;
		Color colorChange = FadeImgWhite.color;
		colorChange.a += Time.deltaTime * fadeSpeed;
		FadeImgWhite.color = colorChange;

		if (colorChange.a >= 4.0f) 
		{
			Application.LoadLevel (SceneNumber);
		}
	}

}
