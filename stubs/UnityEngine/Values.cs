// Stand-in for the Unity engine: vectors, colours, time, input, physics and the application.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator -(Vector3 a, Vector3 b){
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static float Dot(Vector3 a, Vector3 b){
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		// t is clamped to 0..1, as in Unity.
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t){
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}

		public override string ToString(){
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t){
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	// Alpha is not clamped.
	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static readonly Color clear = new Color(0, 0, 0, 0), black = new Color(0, 0, 0, 1);
	}

	// One fixed simulated step a frame.
	public static class Time {
		public static readonly float deltaTime = 0.02f;
	}

	public enum KeyCode { LeftControl, Escape, Mouse0, Mouse1 }

	// A press or release is seen only in the one frame after it.
	public static class Input {
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key){
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key){
			return up.Contains(key);
		}

		public static bool GetMouseButtonDown(int button){
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp(int button){
			return GetKeyUp(KeyCode.Mouse0 + button);
		}

		// The host's side: a key or button pressed or released.
		public static void Set(KeyCode key, bool pressed){
			(pressed ? down : up).Add(key);
		}

		internal static void EndFrame(){
			down.Clear();
			up.Clear();
		}
	}

	public static class Application {
		// The level loads at the end of the frame.
		public static void LoadLevel(int index){
			Engine.nextLevel = index;
		}

		public static void Quit(){
			Debug.Log("Application quits");
			Engine.quit = true;
		}
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor {
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction){
			float length = (float)Math.Sqrt(Vector3.Dot(direction, direction));
			this.origin = origin;
			this.direction = new Vector3(direction.x / length, direction.y / length, direction.z / length);
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		// The nearest sphere collider the ray meets within maxDistance; triggers and one it starts inside are passed.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance){
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (GameObject o in Engine.objects) {
				Collider c = o.GetComponent<Collider>();
				if (c == null || c.isTrigger) {
					continue;
				}
				Vector3 to = o.transform.position - ray.origin;
				float along = Vector3.Dot(to, ray.direction), r2 = c.radius * c.radius;
				float miss = Vector3.Dot(to, to) - along * along;
				if (Vector3.Dot(to, to) <= r2 || miss > r2) {
					continue;
				}
				float d = along - (float)Math.Sqrt(r2 - miss);
				if (d >= 0 && d <= nearest) {
					nearest = d;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header){
		}
	}
}
