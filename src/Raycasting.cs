using UnityEngine;
using UnityEngine.UI;

public class Raycasting : MonoBehaviour { 

	/// <summary>
	/// Static handle set in Start; Crouch reads inTheTrigger through it.
	/// </summary>
	public static Raycasting instance;

	bool win;
	bool lose;

	bool playGodAttack;
	bool playGodDeath;

	public float shotdistance;

	float bullet = 1;

	public Text ammo;
	public Text quit;

	public PleaseWork endScript;

	public bool inTheTrigger;

	bool goodEndCond;

	public GameObject controller;

	[Header ("Audio Sources")]
	public AudioSource GodIntro;
	public AudioSource GunShot;
	public AudioSource gAttack;
	public AudioSource gDeath;

	float quitTimer;
	bool quitBool;

	// Use this for initialization
	void Start () {
		quit.text = " ";
		instance = this;
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		Invoke ("GodIntroductionSoundPlay", 5.0f);
	}

	void GodIntroductionSoundPlay(){
		GodIntro.Play ();
	}
	
	// Update is called once per frame
	void Update () {
		if (quitBool == true) {
			quitTimer += Time.deltaTime;
			if (quitTimer >= 2.5f) {
				print ("quitting");
				Application.Quit();
			}
		}

		//Check for "goodEndCond"
		if (Input.GetKeyDown (KeyCode.LeftControl)) {
			// Mirrors Crouch: releasing Control inside the shrine trigger keeps the condition set.
			goodEndCond = true;
		}
		if (Input.GetKeyUp (KeyCode.LeftControl) && inTheTrigger == false) {
			goodEndCond = false;
		}

		//QUIT CHECK
		if (Input.GetKeyDown (KeyCode.Escape)) {
			print ("ESC DOWN");
			quit.text = "Quiting...";
			quitBool = true;
		}
		// Releasing Escape before 2.5 seconds cancels the quit and resets the timer.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			print ("ESC UP");
			quitBool = false;
			quit.text = " ";
			quitTimer = 0;
		}

		// A single bullet; Raycast decrements it before casting, so only one shot fires.
		if (Input.GetMouseButtonDown (0) && bullet > 0) {
			Raycast ();
			GunShot.Play ();
		}

		//FINALLY. LINKING EXTERNAL SCRIPT
		if (win == true) {
			print ("GOD END");
			endScript.EndSceneGod(0);
		}

		//Lose condition
		if (lose == true) {
			print ("FUCK ME");
			endScript.EndSceneGun(1);
		}

		if (inTheTrigger == true && goodEndCond == true) {
			endScript.EndSceneShrine(0);
		}

		// The sound flags are cleared after playing so each clip starts only once.
		if(playGodDeath){
			gDeath.Play();
			playGodDeath = false;
		}

		if(playGodAttack){
			gAttack.Play ();
			Debug.Log ("God Attacks!");
			playGodAttack = false;
		}

		ammo.text = bullet + "/1";
	}

	void Raycast()
	{
		bullet--;

		//This is how a raycast is performed. You tell it where you start the ray and the direction you want it to go.
		RaycastHit hit;				//Where the ray will hit
		Ray ray = new Ray(transform.position, transform.forward);		//This is sending ray from the Camera, to the forwad
																//direction.
		//Because it is a Vector, it calls it like:
		//transform.position.x
		//transform.position.y
		//transform.position.z

		if(Physics.Raycast(ray, out hit, shotdistance))		//If the ray hits an object
		{
			if (hit.collider.tag == "god") {
				print ("God was hit");
				win = true;
				playGodDeath = true;
			} else {
				lose = true;
				playGodAttack = true;
				print ("God was not hit");
			}
		}

	}

	void OnTriggerEnter(Collider other){
		print ("YOU'RE IN THE THING");
		if (other.gameObject.tag == "shrine") {
			inTheTrigger = true;
		}
	}
	void OnTriggerExit(Collider other){
		print ("YOU'RE OUT");
		// Clears on leaving any collider, not only the shrine.
		inTheTrigger = false;
	}
}
