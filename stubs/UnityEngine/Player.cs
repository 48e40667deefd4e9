/*
 * Stand-in for the Unity engine (not the engine itself): the player loop that calls the scripts'
 * messages and steps their coroutines, and a renderer that writes the scene as plain text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine {

	public static class Player {
		class Routine {
			public IEnumerator body;
			public int frame;
			public float resumeAt;
		}

		static readonly List<Routine> routines = new List<Routine>();
		static int frameCount;

		// Empties the scene and sets the devices back to a device that has none of them.
		public static void Clear () {
			GameObject.scene.Clear();
			routines.Clear();
			frameCount = 0;
			Time.time = Time.deltaTime = 0;
			Screen.sleepTimeout = -2;
			SystemInfo.supportsGyroscope = false;
			Input.gyro = new Gyroscope();
			Input.location = new LocationService();
		}

		// One frame: Start for the scripts that have not started, Update for all, then the coroutines.
		public static void Frame (float deltaTime) {
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var behaviours = new List<MonoBehaviour>();
			foreach (var o in GameObject.scene.ToArray())
				foreach (var c in o.components)
					if (c is MonoBehaviour b) behaviours.Add(b);
			foreach (var b in behaviours)
				if (!b.started) { b.started = true; Send(b, "Start"); }
			foreach (var b in behaviours)
				Send(b, "Update");
			foreach (var r in routines.ToArray()) {
				object wait = r.body.Current;
				if (r.frame < frameCount && (wait is WaitForSeconds ? Time.time >= r.resumeAt : !(wait is WWW www) || www.isDone))
					Step(r);
			}
		}

		internal static void Send (MonoBehaviour behaviour, string message) {
			MethodInfo method = behaviour.GetType().GetMethod(message, Type.EmptyTypes);
			if (method == null) return;
			try {
				method.Invoke(behaviour, null);
			} catch (TargetInvocationException e) {
				Log(behaviour.GetType().Name + "." + message, e.InnerException);
			}
		}

		internal static void Run (IEnumerator body) {
			var r = new Routine { body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step (Routine r) {
			try {
				if (r.body.MoveNext()) {
					r.frame = frameCount;
					if (r.body.Current is WaitForSeconds wait) r.resumeAt = Time.time + wait.seconds;
					return;
				}
			} catch (Exception e) {
				Log("coroutine", e);
			}
			routines.Remove(r);
		}

		static void Log (string where, Exception e) {
			Debug.Log(e.GetType().Name + " in " + where + ": " + e.Message);
		}

		// The scene as plain text: a line per GameObject by its path, then the screen, the gyroscope and the location service.
		public static string Render () {
			var text = new StringBuilder();
			foreach (var o in GameObject.scene)
				if (o.transform.parent == null) Render(text, o.transform, o.name);
			text.AppendLine("screen: sleepTimeout " + Screen.sleepTimeout);
			text.AppendLine("gyroscope: " + (SystemInfo.supportsGyroscope ? (Input.gyro.enabled ? "enabled" : "disabled") + ", attitude " + Input.gyro.attitude : "none"));
			text.AppendLine("location: " + Input.location.status);
			return text.ToString();
		}

		static void Render (StringBuilder text, Transform t, string path) {
			var shown = new List<string>();
			foreach (var c in t.gameObject.components) {
				string s = c.Show();
				if (s != null) shown.Add(s);
			}
			text.AppendLine(path + ":" + (shown.Count > 0 ? " " + string.Join("; ", shown) : ""));
			foreach (var child in t.children)
				Render(text, child, path + "/" + child.gameObject.name);
		}
	}
}
