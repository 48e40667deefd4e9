/*
 * The host's part, as the engine's player would play it: builds the scene in code, a GameObject per
 * script, sets the devices from the arguments, runs the player loop at about 30 frames a second
 * and prints the log as it comes and the rendered scene at the end.
 *   --seconds N     how long to run (default 5)
 *   --lat L --lon L the location service has this fix (without them, location is off)
 *   --gyro x,y,z,w  a gyroscope with this attitude (without it, there is none)
 */
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Scene {
	public static void Build () {
		Player.Clear();
		Add("time", null, typeof(TextMesh), typeof(time));
		Add("seconds", null, typeof(TextMesh), typeof(seconds));
		Add("date", null, typeof(TextMesh), typeof(date));
		Add("Fade", null, typeof(Fade));
		GameObject weatherText = Add("weather", null, typeof(TextMesh), typeof(Renderer));
		foreach (string effect in new[] { "Rain", "Snow", "Windy", "Hail" })
			Add(effect, weatherText, typeof(ParticleSystem));
		weatherText.AddComponent<weather>();
		Add("Mainlight", null, typeof(Light));
		Add("Lightning", null, typeof(Light)).light.enabled = false;
		Add("Clouds", null, typeof(Renderer)).transform.localScale = new Vector3(100, 100, 100);
		Add("light", null, typeof(Light), typeof(light));
		Add("sunLight", null, typeof(Light), typeof(sunLight));
		Add("moonLight", null, typeof(Light), typeof(moonLight));
		Add("AutoLights", null, typeof(Renderer), typeof(AutoLights));
		GameObject sky = Add("Sky", null);
		Add("ShootingStars", sky, typeof(ParticleSystem)).GetComponent<ParticleSystem>().enableEmission = false;
		sky.AddComponent<ShootingStars>();
		Add("BigBen", null, typeof(AudioSource), typeof(BigBen));
		GameObject cameras = Add("Cameras", null);
		foreach (Type script in new[] { typeof(skyGyroCam), typeof(cloudsGyroCam), typeof(SkylineBackGyroCam), typeof(SkylineFrontGyroCam), typeof(mainGlobeGyroCam), typeof(flowersGyroCam), typeof(initGyroHack) })
			Add(script.Name, cameras, script).transform.position = new Vector3(0, 1, -10);
		Add("stayAwake", null, typeof(stayAwake));
		Add("forecast", null, typeof(forecast));
	}

	static GameObject Add (string name, GameObject parent, params Type[] components) {
		var o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		foreach (Type type in components)
			typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(o, null);
		return o;
	}

	public static void Main (string[] args) {
		Build();
		float seconds = 5;
		for (int i = 0; i + 1 < args.Length; i++) {
			string value = args[i + 1];
			if (args[i] == "--seconds") seconds = float.Parse(value);
			if (args[i] == "--lat") Input.location.lastData.latitude = float.Parse(value);
			if (args[i] == "--lon") Input.location.lastData.longitude = float.Parse(value);
			if (args[i] == "--gyro") {
				float[] q = Array.ConvertAll(value.Split(','), v => float.Parse(v));
				SystemInfo.supportsGyroscope = true;
				Input.gyro.attitude = new Quaternion(q[0], q[1], q[2], q[3]);
			}
		}
		Input.location.isEnabledByUser = Array.IndexOf(args, "--lat") >= 0 && Array.IndexOf(args, "--lon") >= 0;
		var clock = Stopwatch.StartNew();
		double last = 0;
		while (last < seconds) {
			double now = clock.Elapsed.TotalSeconds;
			Player.Frame((float)(now - last));
			last = now;
			Thread.Sleep(33);
		}
		Console.Write(Player.Render());
	}
}
