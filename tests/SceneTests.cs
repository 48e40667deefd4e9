// The jobs of shared/JOBS.md, run through the scene as example/ builds it and the stand-in player loop.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test drives one static scene and one set of static devices through Scene.Build, which
/// starts with Player.Clear. So each test rebuilds from scratch, and the assembly turns off
/// parallel runs.
/// </summary>
public class SceneTests {
	// Moves the local clock to the given hour with a whole-hour zone, as TZ does for a run.
	public static void Hour (int hour) {
		// Offset is in whole hours from UTC, first in 0 to 23, then folded to -9 to 14. Hour 3 at
		// UTC hour 22 gives (-19 % 24 + 24) % 24 = 5. Hour 20 at UTC 2 gives 18, which folds to
		// -6.
		int offset = ((hour - DateTime.UtcNow.Hour) % 24 + 24) % 24;
		if (offset > 14) offset -= 24;
		// Etc/GMT zones invert the sign, so an offset of 5 becomes Etc/GMT-5, five hours ahead of
		// UTC. Minutes stay as in UTC.
		Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
		// Drops the cached local zone so that the next DateTime.Now reads the new TZ.
		TimeZoneInfo.ClearCachedData();
	}

	// Builds the scene, then runs one frame at each hour given: the first runs Start, all run Update.
	static void Run (params int[] hours) {
		Scene.Build();
		foreach (int hour in hours) {
			Hour(hour);
			Player.Frame(1 / 30f);
		}
	}

	// Checks each hour after Start at that hour, and after an Update that comes to it from twelve hours away.
	static void EveryHour (Action<int> check) {
		for (int hour = 0; hour < 24; hour++) {
			Run(hour);
			check(hour);
			// For hour 3 this runs Start at 15 and Update at 3, so a value set only in Start would
			// still show hour 15 and fail.
			Run((hour + 12) % 24, hour);
			check(hour);
		}
	}

	// Runs the action on a device whose locale writes 1.5 as "1,5" and 1000 as "1.000".
	public static void WithDecimalComma (Action action) {
		// InvariantCulture is read-only, and the clone is writable.
		var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		culture.NumberFormat.NumberDecimalSeparator = ",";
		culture.NumberFormat.NumberGroupSeparator = ".";
		var before = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = culture;
		// Restored even when the action throws, so later tests run under the culture they started
		// with.
		try { action(); } finally { CultureInfo.CurrentCulture = before; }
	}

	static GameObject Find (string name) { return GameObject.Find(name); }
	static string Text (string name) { return Find(name).GetComponent<TextMesh>().text; }

	[Fact]
	public void ClockShowsLocalHoursAndMinutes () {
		// The minute can turn during the run, so both the time before and the time after are
		// accepted. AddHours(5) fits because Hour folds any value, so UTC hour 21 asking for 26
		// still gives offset 5.
		string before = DateTime.UtcNow.AddHours(5).ToString("HH:mm");
		Run(DateTime.UtcNow.Hour + 5);
		Assert.Contains(Text("time"), new[] { before, DateTime.UtcNow.AddHours(5).ToString("HH:mm") });
		Assert.Equal(0.69f, Find("time").GetComponent<TextMesh>().characterSize);
	}

	[Fact]
	public void SecondsShowTheLocalSecond () {
		string before = DateTime.Now.ToString("ss");
		Run(DateTime.Now.Hour);
		Assert.Contains(Text("seconds"), new[] { before, DateTime.Now.ToString("ss") });
	}

	[Fact]
	public void DateIsWrittenInFullAtItsFixedPlace () {
		Run(DateTime.Now.Hour);
		Assert.Equal(DateTime.Now.ToString("dddd, dd MMMM, yyyy"), Text("date"));
		Assert.Matches(@"^[A-Z][a-z]+day, \d\d [A-Z][a-z]+, \d{4}$", Text("date"));
		Assert.Equal(0.35f, Find("date").GetComponent<TextMesh>().characterSize);
		Assert.Equal(new Vector3(0, 9.5f, 18.57199f), Find("date").transform.position);
	}

	[Fact]
	public void ForecastPrintsTheFirstDay () {
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		// Two fresh scenes at noon, the second under a decimal comma, must each print the same two
		// lines, and nothing else may reach the console meanwhile.
		try { Run(12); WithDecimalComma(() => Run(12)); } finally { Console.SetOut(console); }
		string day = "13 Jan: 1°C | sky is clear\nmorning: 1°C | evening: 1°C | night: 0°C\n";
		Assert.Equal(day + day, output.ToString());
	}

	[Fact]
	public void DaylightRisesAndFallsWithTheHour () {
		float[] intensity = { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.7f, 0.7f, 0.7f, 0.6f, 0.4f, 0.2f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f };
		// Hours 11 to 14 stay at 0.7, and hours 18 to 5 stay at 0.1.
		EveryHour(hour => Assert.Equal(intensity[hour], Find("light").light.intensity));
	}

	[Fact]
	public void SunShinesFromFiveToEighteen () {
		EveryHour(hour => Assert.Equal(hour >= 5 && hour < 19 ? 8 : 0, Find("sunLight").light.intensity));
	}

	[Fact]
	public void MoonShinesFromSeventeenToSix () {
		EveryHour(hour => Assert.Equal(hour >= 7 && hour < 17 ? 0 : 8, Find("moonLight").light.intensity));
	}

	[Fact]
	public void NightLightsShowFromSeventeenToSeven () {
		EveryHour(hour => Assert.Equal(hour < 8 || hour >= 17, Find("AutoLights").renderer.enabled));
	}

	[Fact]
	public void ShootingStarsShowAtNightOnly () {
		for (int hour = 0; hour < 24; hour++) {
			Run(hour);
			Assert.Equal(hour < 8 || hour >= 17, Find("ShootingStars").GetComponent<ParticleSystem>().enableEmission);
		}
		// Start at 16 leaves emission off, so only the Update at 17 can turn it on. The next run
		// checks that an Update at 12 turns it off again.
		Run(16, 17);
		Assert.True(Find("ShootingStars").GetComponent<ParticleSystem>().enableEmission);
		Run(20, 12);
		Assert.False(Find("ShootingStars").GetComponent<ParticleSystem>().enableEmission);
	}

	// Runs the start command's program with these arguments under faketime at the given moment (frozen,
	// or "+0" for the real clock), with no network, and returns what it prints.
	public static string Start (string moment, params string[] arguments) {
		var start = new ProcessStartInfo("faketime") { RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory };
		foreach (string argument in new[] { "-f", moment, "dotnet", "example.dll" }.Concat(arguments)) start.ArgumentList.Add(argument);
		// A moment without @ freezes the clock, so the monotonic clock behind Stopwatch must stay
		// real or the loop in Main would never reach its seconds.
		start.Environment["FAKETIME_DONT_FAKE_MONOTONIC"] = "1";
		start.Environment["TZ"] = "UTC";
		// Every HTTP request goes to a proxy on port 0, which cannot connect, so any web request
		// fails.
		start.Environment["http_proxy"] = "http://127.0.0.1:0";
		using var process = Process.Start(start);
		// Output is read to the end before waiting, so a full pipe cannot block the child while
		// this waits.
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return output;
	}

	[Fact]
	public void BigBenChimesAtFiftyNineFiftyNine () {
		// The clock is frozen at that second for several frames, yet the chime starts once. One
		// second earlier it never starts.
		Assert.Contains("BigBen: audio played, started 1x", Start("2026-12-18 13:59:59", "--seconds", "0.3"));
		Assert.Contains("BigBen: audio silent", Start("2026-12-18 13:59:58", "--seconds", "0.3"));
	}

	// Builds the scene on a device whose gyroscope has the attitude (0.1, 0.2, 0, 0.97), and runs one frame.
	static void RunWithGyroscope () {
		Scene.Build();
		// Set after Build, whose Player.Clear resets the devices, and before the first frame, so
		// Start sees a gyroscope.
		SystemInfo.supportsGyroscope = true;
		Input.gyro.attitude = new Quaternion(0.1f, 0.2f, 0, 0.97f);
		Player.Frame(1 / 30f);
	}

	// The roll each gyro camera gets: (0, 0, -y * factor, x) times (0, 0, 0.7071, -0.7071), written out.
	[Fact]
	public void GyroCamerasRollByTheirFactors () {
		RunWithGyroscope();
		var factors = new (string, float)[] { ("skyGyroCam", 3), ("cloudsGyroCam", 2.6f), ("SkylineBackGyroCam", 2), ("SkylineFrontGyroCam", 1.8f), ("mainGlobeGyroCam", 1.4f), ("flowersGyroCam", 1.2f) };
		foreach (var (name, factor) in factors) {
			Transform camera = Find(name).transform;
			Assert.Equal("camParent", camera.parent.gameObject.name);
			Assert.Equal("Cameras", camera.parent.parent.gameObject.name);
			Assert.Equal(camera.position, camera.parent.position);
			Assert.Equal(new Vector3(0, 270, 0), camera.parent.eulerAngles);
			Quaternion roll = camera.localRotation;
			Assert.Equal((0f, 0f), (roll.x, roll.y));
			// For the sky camera, with factor 3: z = 0.7071 × 0.7 ≈ 0.49497 and w = 0.7071 × 0.5 ≈
			// 0.35355, to four decimals.
			Assert.Equal(0.7071f * (0.1f + 0.2f * factor), roll.z, 4);
			Assert.Equal(0.7071f * (0.2f * factor - 0.1f), roll.w, 4);
		}
		Assert.True(Input.gyro.enabled);
		// With a gyroscope, the frame leaves sleepTimeout at 0, against -1 without one.
		Assert.Equal(0, Screen.sleepTimeout);
	}

	[Fact]
	public void GyroStartEnablesTheGyroscopeWithoutRolling () {
		RunWithGyroscope();
		Transform hack = Find("initGyroHack").transform;
		Assert.Equal("camParent", hack.parent.gameObject.name);
		Assert.Equal(new Vector3(), hack.parent.eulerAngles);
		Assert.Equal(Quaternion.identity, hack.localRotation);
		Assert.True(Input.gyro.enabled);
		Assert.Equal(0, Screen.sleepTimeout);
	}

	[Fact]
	public void WithoutGyroscopeCamerasStayStillAndTheScreenStaysAwake () {
		Scene.Build();
		// Player.Clear sets -2, so this -1 comes from an Awake run while Build adds components.
		Assert.Equal(-1, Screen.sleepTimeout);
		Player.Frame(1 / 30f);
		foreach (string name in new[] { "skyGyroCam", "cloudsGyroCam", "SkylineBackGyroCam", "SkylineFrontGyroCam", "mainGlobeGyroCam", "flowersGyroCam", "initGyroHack" }) {
			Assert.Equal("camParent", Find(name).transform.parent.gameObject.name);
			Assert.Equal(Quaternion.identity, Find(name).transform.localRotation);
			Assert.Equal(new Vector3(), Find(name).transform.parent.eulerAngles);
		}
		Assert.False(Input.gyro.enabled);
		Assert.Equal(-1, Screen.sleepTimeout);
	}
}
