// Stand-in for the Unity engine (UnityEngine): objects, components, the player loop that calls
// Awake, Start and Update, camera, raycast, input, resources, log and the Android bridge. Only what
// src/, example/ and tests/ call is here; there is no renderer. The host sets what the device would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		public static implicit operator bool(Object obj){
			return obj != null && !obj.destroyed;
		}

		/// <summary>
		/// Copies name, tag, active flag, position, rotation and each component with its field values.
		/// </summary>
		public static Object Instantiate(Object original){
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.transform.position = source.transform.position;
			clone.transform.rotation = source.transform.rotation;
			foreach(Component component in source.components.Skip(1)){
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				copy.awoken = copy.started = false;
				clone.components.Add(copy);
			}
			clone.SetActive(source.activeSelf);
			return clone;
		}

		public static void DestroyImmediate(Object obj){
			obj.destroyed = true;
			GameObject.scene.Remove(obj as GameObject);
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; }
		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public GameObject(string name){
			this.name = name;
			activeSelf = true;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if(activeSelf){
				Wake();
			}
			return component;
		}

		public void SetActive(bool value){
			activeSelf = value;
			if(value){
				Wake();
			}
		}

		// Awake runs once, when the component is on an active object for the first time.
		void Wake(){
			foreach(Component component in components.ToArray()){
				if(component is MonoBehaviour && !component.awoken){
					component.awoken = true;
					component.Call("Awake");
				}
			}
		}

		// Unity reports a message that no script of the object takes.
		public void SendMessage(string methodName, object value){
			bool received = false;
			foreach(Component component in components.OfType<MonoBehaviour>().ToArray()){
				received |= component.Call(methodName, value);
			}
			if(!received){
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name){
			return scene.FirstOrDefault(g => g.activeSelf && g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag){
			return scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		// A method that takes a parameter is handed value; one that takes none is called without it.
		internal bool Call(string methodName, object value = null){
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null){
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			return method != null;
		}
	}

	public class MonoBehaviour : Component {}

	/// <summary>
	/// World position and rotation; parent is only kept, as nothing moves a parent.
	/// </summary>
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public void LookAt(Vector3 worldPosition){
			rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle){
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material {
		public int renderQueue;
	}

	public class SphereCollider : Component {
		public float radius = 0.5f;
	}

	/// <summary>
	/// Orthographic: a screen point lies that many world units along the camera's right and up axes.
	/// </summary>
	public class Camera : Component {
		public static Camera main {
			get {
				GameObject camera = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault();
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 position){
			Quaternion rotation = transform.rotation;
			return new Ray(transform.position + rotation * new Vector3(position.x, position.y, 0), rotation * new Vector3(0, 0, 1));
		}
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		/// <summary>
		/// The nearest active SphereCollider in front of the ray's origin; one holding the origin is not hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo){
			hitInfo = new RaycastHit();
			float nearest = float.PositiveInfinity;
			foreach(GameObject gameObject in GameObject.scene){
				SphereCollider sphere = gameObject.GetComponent<SphereCollider>();
				if(!gameObject.activeSelf || sphere == null){
					continue;
				}
				Vector3 offset = ray.origin - gameObject.transform.position;
				float along = Vector3.Dot(offset, ray.direction);
				float square = along * along - Vector3.Dot(offset, offset) + sphere.radius * sphere.radius;
				float distance = -along - MathF.Sqrt(square);
				if(square >= 0 && distance >= 0 && distance < nearest){
					nearest = distance;
					hitInfo.transform = gameObject.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	/// <summary>
	/// Stand-in only: the player loop, which the host runs a frame at a time.
	/// </summary>
	public static class Player {
		public static void NewScene(){
			foreach(GameObject gameObject in GameObject.scene.ToArray()){
				Object.DestroyImmediate(gameObject);
			}
		}

		/// <summary>
		/// Start once for each component not yet started, then Update for all, on active objects.
		/// </summary>
		public static void Frame(float deltaTime){
			Time.deltaTime = deltaTime;
			Component[] behaviours = GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
			foreach(Component behaviour in behaviours.Where(b => !b.started)){
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach(Component behaviour in behaviours){
				behaviour.Call("Update");
			}
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;

		public static int touchCount { get { return touches.Length; } }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		/// <summary>
		/// The text of Resources/&lt;path&gt;.&lt;any extension&gt; beside the running program, or null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance){
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { text = File.ReadAllText(file) };
		}

		public static void UnloadAsset(Object assetToUnload){}
	}

	public sealed class HideInInspector : Attribute {}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration){}
	}

	public static class AndroidJNIHelper {
		public static bool debug;
	}

	/// <summary>
	/// Stands for the host activity's Java class: each call is written as one line to standard output.
	/// </summary>
	public class AndroidJavaClass : IDisposable {
		string className;

		public AndroidJavaClass(string className){
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args){
			Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose(){}
	}
}
