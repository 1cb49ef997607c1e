/*
 * Builds the scene for each level number from script components plus image, sound and snapshot
 * objects, then reads commands one per line and turns them into key presses, clicks, trigger
 * messages, simulated time or a printout of the scene. Run hands Build to Engine and loads level
 * 0. Every later level change comes back through Build when Engine.Step carries it out at the end
 * of a frame. Commands only queue input or send messages. Frames run only under wait, or once
 * after a click that something handled.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

// The host's part: builds each level from the scripts, as its scene would, and runs typed commands.
public static class Program {

	public static void Main(){
		Run(Console.In);
	}

	public static void Run(TextReader input){
		// Reset first so that a run after one that quit can read commands again. The builder must
		// be set before Load, because Load calls it.
		Engine.quit = false;
		Engine.build = Build;
		Engine.Load(0);
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null) {
			// Runs of spaces give no empty words, so a blank line is skipped silently rather than
			// reported as Unknown.
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length > 0 && !Command(w)) {
				Console.WriteLine("Unknown: " + line);
			}
		}
	}

	static bool Command(string[] w){
		string arg = w.Length > 1 ? w[1] : "";
		switch (w[0]) {
		case "press":
		case "release":
			// The key is named as in KeyCode, e.g. Mouse1. Input keeps it only until the end of
			// the next frame, so nothing sees a press until some later command runs frames.
			if (!Enum.TryParse(arg, out KeyCode key)) {
				return false;
			}
			Input.Set(key, w[0] == "press");
			return true;
		case "wait":
			// Time becomes whole frames: wait 1 runs Math.Round(1 / 0.02) = 50 frames, while wait
			// 0.005 rounds to 0 and runs none.
			if (!Number(arg, out float seconds)) {
				return false;
			}
			Engine.Wait(seconds);
			return true;
		case "click":
			bool found = false;
			// A copy is walked because a handler may create objects and change Engine.objects
			// mid-loop. click Play calls OnClickPlay on every behaviour that has it.
			foreach (GameObject o in Engine.objects.ToArray()) {
				found |= o.SendMessage("OnClick" + arg);
			}
			// The click is handled in a frame, as Unity's event system does.
			if (found) {
				Engine.Step();
			}
			return found;
		case "look":
			GameObject player = GameObject.Find("Player");
			if (player == null || w.Length < 4 || !Number(w[1], out float x) || !Number(w[2], out float y) || !Number(w[3], out float z)) {
				return false;
			}
			player.transform.forward = new Vector3(x, y, z);
			return true;
		case "enter":
		case "exit":
			// Both sides are told, as Unity's physics would.
			GameObject p = GameObject.Find("Player"), t = GameObject.Find(arg);
			// The target must exist and carry a trigger collider, so the wall and the god are
			// refused. Nothing here runs a frame, and no overlaps are ever tested, so triggers
			// fire only through these commands.
			Collider trigger = t == null ? null : t.GetComponent<Collider>();
			if (p == null || trigger == null || !trigger.isTrigger) {
				return false;
			}
			string message = w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
			t.SendMessage(message, p.GetComponent<Collider>());
			p.SendMessage(message, trigger);
			return true;
		case "show":
			Show();
			return true;
		}
		return false;
	}

	static bool Number(string s, out float f){
		// Invariant culture keeps the decimal point a dot whatever the machine's locale, and
		// NumberStyles.Float also takes exponents such as 1e-1.
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	static void Show(){
		Console.WriteLine("Showing level " + Engine.level + ", cursor " + Cursor.lockState + (Cursor.visible ? " visible" : " hidden"));
		foreach (GameObject o in Engine.objects) {
			string s = "  " + o.name + " " + o.transform.position;
			s += o.GetComponent<Camera>() is Camera cam ? " fov " + cam.fieldOfView : "";
			s += o.GetComponent<RawImage>() is RawImage img ? " alpha " + img.color.a + (img.enabled ? " shown" : " hidden") : "";
			s += o.GetComponent<Text>() is Text text ? " text \"" + text.text + "\"" : "";
			s += o.GetComponent<Animator>() is Animator anim ? " godTrans " + anim.GetBool("godTrans") : "";
			s += o.GetComponent<Renderer>() is Renderer ren ? " shows " + ren.material.mainTexture?.name : "";
			Console.WriteLine(s);
		}
	}

	// An object at a position, with a sphere collider where it has a radius.
	static GameObject Make(string name, float x, float y, float z, float radius = 0, bool isTrigger = false){
		GameObject o = new GameObject(name);
		o.transform.localPosition = new Vector3(x, y, z);
		// A radius of 0 or less adds no collider, so Physics.Raycast never sees the object.
		if (radius > 0) {
			Collider c = o.AddComponent<Collider>();
			c.radius = radius;
			c.isTrigger = isTrigger;
		}
		return o;
	}

	static RawImage Image(string name, Color color){
		RawImage img = new GameObject(name).AddComponent<RawImage>();
		img.color = color;
		return img;
	}

	static AudioSource Sound(string name){
		return new GameObject(name).AddComponent<AudioSource>();
	}

	static AudioMixerSnapshot Snapshot(string name){
		// Snapshots are not GameObjects, so show does not list them. TransitionTo logs only when a
		// snapshot differs from the last one transitioned to.
		return new AudioMixerSnapshot { name = name };
	}

	// Levels as the scripts' own LoadLevel calls number them.
	static void Build(int level){
		// Any other number builds nothing and leaves an empty scene.
		if (level == 0) {
			MainMenu menu = new GameObject("Menu").AddComponent<MainMenu>();
			menu.FadeImg = Image("FadeImg", Color.black);
			menu.fadeSpeed = 1f;
		} else if (level == 1) {
			GameObject screen = new GameObject("Screen");
			screen.AddComponent<Renderer>();
			screen.AddComponent<MoviePlayer>().movTexture = new MovieTexture { name = "IntroMovie", duration = 3f };
		} else if (level == 2) {
			GameObject player = Make("Player", 0, 1, 0, 0.5f);
			player.AddComponent<Camera>();
			player.AddComponent<FieldOfView>().zoomSpeed = 8f;
			Crouch crouch = player.AddComponent<Crouch>();
			crouch.crouchPosA = new Vector3(0, 1, 0);
			crouch.crouchPosB = new Vector3(0, 0.5f, 0);
			crouch.zoomSpeed = 8f;
			Make("Gun", 0.77f, -0.65f, 2.5f).AddComponent<Aimdown>().aimSpeed = 8;

			PleaseWork end = new GameObject("Fader").AddComponent<PleaseWork>();
			end.FadeImg = Image("FadeImg", Color.black);
			end.FadeImgWhite = Image("FadeImgWhite", new Color(1, 1, 1, 0));
			end.fadeSpeed = 1f;
			end.punchCut = 0.5f;
			end.START = Snapshot("START");
			end.END = Snapshot("END");

			Raycasting ray = player.AddComponent<Raycasting>();
			ray.shotdistance = 50f;
			ray.ammo = new GameObject("Ammo").AddComponent<Text>();
			ray.quit = new GameObject("QuitText").AddComponent<Text>();
			ray.GodIntro = Sound("GodIntro");
			ray.GunShot = Sound("GunShot");
			ray.gAttack = Sound("GodAttack");
			ray.gDeath = Sound("GodDeath");
			ray.endScript = end;

			// The god ahead of the player, a wall behind.
			GameObject god = Make("God", 0, 1, 10, 1);
			// With the default forward (0,0,1), a ray from the player at (0,1,0) meets the god's
			// unit sphere 9 units out. Turned to (0,0,-1), it meets the wall's radius-3 sphere at
			// 10 - 3 = 7. Both lie within the shot distance of 50.
			god.tag = "god";
			god.AddComponent<Animator>();
			Make("Wall", 0, 1, -10, 3);
			// GodTrigger lies between the player and the god but is a trigger, so Raycast passes
			// through it.
			GameObject godTrigger = Make("GodTrigger", 0, 1, 6, 2, true);
			godTrigger.AddComponent<GodAnimator>().god = god;

			GameObject shrine = Make("Shrine", 6, 1, 0, 2, true);
			shrine.tag = "shrine";
			ShrineAudio audio = shrine.AddComponent<ShrineAudio>();
			audio.ShrineAudioSource = Sound("ShrineSound");
			audio.GodAcceptanceSound = Sound("GodAcceptance");
			audio.Shrine = Snapshot("Shrine");
			audio.Default = Snapshot("Default");
			// This is the same END object as the fader's, so both scripts count as one snapshot
			// when TransitionTo compares against the current one.
			audio.END = end.END;
		} else if (level == 3) {
			new GameObject("InfoPage").AddComponent<InfoPageButton>();
		}
	}
}
