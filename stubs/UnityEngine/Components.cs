// Stand-in for the Unity engine: components and assets, printing what has no screen or speaker here.
using System.Collections.Generic;

namespace UnityEngine {

	// A sphere at its object's position.
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Camera : Component {
		public float fieldOfView = 60f;
	}

	public class Animator : Component {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value){
			bools[name] = value;
		}

		public bool GetBool(string name){
			return bools.GetValueOrDefault(name);
		}
	}

	public class AudioSource : Component {
		public void Play(){
			Debug.Log(gameObject.name + " plays");
		}
	}

	public class Texture : Object {
	}

	// A blank placeholder: no frames, only a duration.
	public class MovieTexture : Texture {
		public float duration;

		public void Play(){
			Debug.Log(name + " plays");
		}
	}

	public class Material {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}
}

namespace UnityEngine.UI {

	public class RawImage : Component {
		public Color color;
		public bool enabled = true;
	}

	public class Text : Component {
		public string text;
	}
}

namespace UnityEngine.Audio {

	public class AudioMixerSnapshot : Object {
		static AudioMixerSnapshot current;

		public void TransitionTo(float timeToReach){
			if (current != this) {
				Debug.Log("Snapshot " + name + " over " + timeToReach + " s");
				current = this;
			}
		}
	}
}
