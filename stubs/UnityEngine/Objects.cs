/*
 * Stand-in for the Unity engine (not the engine itself): game objects, their components and the
 * hierarchy, with only the members that the scripts in src/ and the host use.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class GameObject {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string name;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		/// <summary>
		/// Matches the exact name over every GameObject made since the last Player.Clear. Unity
		/// also reads a name containing '/' as a path and skips inactive objects.
		/// </summary>
		public static GameObject Find (string name) {
			return scene.Find(o => o.name == name);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
				Player.Send(behaviour, "Awake");
			return component;
		}

		public Component GetComponent (Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Light light { get { return gameObject.light; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		// What the renderer's stand-in writes for this component, or null for nothing.
		internal virtual string Show () { return null; }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine (IEnumerator routine) { Player.Run(routine); }
		public static void print (object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		public Vector3 position, eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>
		/// Only moves this transform between child lists. Unlike in Unity, a child's position and
		/// rotation are plain fields, so they neither follow the parent nor are recomputed from it.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform Find (string name) {
			return children.Find(t => t.gameObject.name == name);
		}

		internal override string Show () {
			string shown = "";
			if (!position.Equals(new Vector3())) shown += " position " + position;
			if (!eulerAngles.Equals(new Vector3())) shown += " eulerAngles " + eulerAngles;
			if (!localRotation.Equals(Quaternion.identity)) shown += " localRotation " + localRotation;
			if (!localScale.Equals(new Vector3(1, 1, 1))) shown += " scale " + localScale;
			return shown == "" ? null : shown.Substring(1);
		}
	}

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Behaviour {
		public Material material = new Material();
		internal override string Show () { return "renderer " + (enabled ? "shown" : "hidden") + ", alpha " + Debug.Text(material.color.a); }
	}

	public class Light : Behaviour {
		public float intensity = 1;
		public Color color = Color.white;
		internal override string Show () { return "light " + (enabled ? "on" : "off") + ", intensity " + Debug.Text(intensity) + ", colour " + color; }
	}

	public class TextMesh : Component {
		public string text = "";
		public float characterSize = 1;
		internal override string Show () { return "text \"" + text + "\" size " + Debug.Text(characterSize); }
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;
		int plays;
		public void Play () { isPlaying = true; plays++; }
		internal override string Show () { return isPlaying ? "audio played, started " + plays + "x" : "audio silent"; }
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		internal override string Show () { return "particles " + (enableEmission ? "emitting" : "not emitting") + ", " + (isPlaying ? "playing" : "stopped"); }
	}

	public class GUIStyle {
	}
}
