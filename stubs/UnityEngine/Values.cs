/*
 * Stand-in for the Unity engine (not the engine itself): its value types, the log, the clock of
 * frames, the devices as plain values that the host sets, and WWW as a real HTTP GET.
 */
using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () { return "(" + Debug.Text(x, y, z) + ")"; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public override string ToString () { return "(" + Debug.Text(x, y, z, w) + ")"; }
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color white = new Color(1, 1, 1, 1), grey = new Color(0.5f, 0.5f, 0.5f, 1);
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString () { return "RGBA(" + Debug.Text(r, g, b, a) + ")"; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
		internal static string Text (params float[] values) { return string.Join(", ", Array.ConvertAll(values, v => v.ToString("0.#####", CultureInfo.InvariantCulture))); }
	}

	public static class Time {
		public static float deltaTime;
		/// <summary>
		/// Only the player loop sets this, and scripts cannot read it, unlike Unity's public
		/// read-only Time.time.
		/// </summary>
		internal static float time;
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WWW {
		static readonly HttpClient client = new HttpClient();
		readonly Task<HttpResponseMessage> request;
		public WWW (string url) { request = client.GetAsync(url); }
		internal bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result.Content.ReadAsStringAsync().Result : ""; } }

		public string error {
			get {
				if (!request.IsCompletedSuccessfully) return request.Exception?.GetBaseException().Message ?? "not done";
				var response = request.Result;
				return response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
			}
		}
	}

	public static class SystemInfo {
		public static bool supportsGyroscope;
	}

	public class Gyroscope {
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Screen {
		public static int sleepTimeout = -2;
	}

	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

	public struct LocationInfo {
		public float latitude, longitude;
	}

	public class LocationService {
		public bool isEnabledByUser;
		public LocationServiceStatus status;
		public LocationInfo lastData;
		// Where the device goes when started: Running once it has a fix, Failed, or Initializing for one that never gets ready.
		public LocationServiceStatus startsAs = LocationServiceStatus.Running;
		/// <summary>
		/// Sets the status at once. Unity's service first reports Initializing and only later
		/// Running or Failed, whereas here Initializing stays for good.
		/// </summary>
		public void Start () { status = startsAs; }
		public void Stop () { status = LocationServiceStatus.Stopped; }
	}

	public static class Input {
		public static Gyroscope gyro = new Gyroscope();
		public static LocationService location = new LocationService();
	}
}
