// The weather job through weather.cs in the scene, with the stand-in weather service on a loopback port.
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class WeatherService : IDisposable {
	readonly Process process;

	public WeatherService () {
		// Port 0 lets the system pick a free loopback port, and the listener is stopped to free
		// that port for the service.
		var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
		listener.Start();
		int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		// This is the directory four levels above the test output. The service runs from there
		// with --no-build, so it must already be built.
		string root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
		var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
		foreach (string argument in new[] { "run", "--no-build", "--project", Path.Combine(root, "stubs/WeatherService"), "--", "--urls", "http://127.0.0.1:" + port }) start.ArgumentList.Add(argument);
		process = Process.Start(start);
		// Blocks until the service prints that it is listening, so no test asks it earlier.
		while (!process.StandardOutput.ReadLine().Contains("Now listening")) { }
		// weather.cs keeps its URL: the standard proxy setting leads it to the stand-in.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
	}

	/// <summary>
	/// Kills the whole tree, which includes the service process that dotnet run started.
	/// </summary>
	public void Dispose () { process.Kill(true); }
}

public class WeatherTests : IClassFixture<WeatherService> {
	// Builds the scene with the location service set so, and runs the given seconds of frames of 1/30 s.
	static string Locate (bool enabled, LocationServiceStatus startsAs, float latitude, float longitude, float seconds) {
		Scene.Build();
		Input.location.isEnabledByUser = enabled;
		Input.location.startsAs = startsAs;
		Input.location.lastData = new LocationInfo { latitude = latitude, longitude = longitude };
		// Runs seconds × 30 frames of 1/30 s each, so 19 gives 570 frames and a Time.time near 19
		// s.
		for (int frame = 0; frame < seconds * 30; frame++) Player.Frame(1 / 30f);
		return Text();
	}

	// Locates the device there and runs frames until the service's answer is shown.
	static string Ask (float latitude, float longitude) {
		Locate(true, LocationServiceStatus.Running, latitude, longitude, 1 / 30f);
		// The reply arrives in real time, not player time, so this keeps stepping frames every 10
		// ms, for up to 10 s of wall clock, until the text is set.
		for (var clock = Stopwatch.StartNew(); Text() == "" && clock.Elapsed.TotalSeconds < 10; Thread.Sleep(10)) Player.Frame(1 / 30f);
		return Text();
	}

	static string Text () { return GameObject.Find("weather").GetComponent<TextMesh>().text; }
	static bool Playing (string effect) { return GameObject.Find("weather").transform.Find(effect).GetComponent<ParticleSystem>().isPlaying; }
	static float Alpha () { return GameObject.Find("weather").renderer.material.color.a; }

	[Fact]
	public void RainNearLondonFadesInWithRainAndGreyLight () {
		Assert.Equal("London, 11°C, light rain", Ask(51.5f, -0.12f));
		Assert.Equal(0.35f, GameObject.Find("weather").GetComponent<TextMesh>().characterSize);
		// The fade starts from 0 when the text is shown. With Fade's ease-in, alpha is (t/time)²,
		// so 0.01 to 0.49 after one second and 1 after about two fits a fade of roughly 1.4 to 2
		// seconds.
		Assert.Equal(0, Alpha());
		for (int frame = 0; frame < 30; frame++) Player.Frame(1 / 30f);
		Assert.InRange(Alpha(), 0.01f, 0.49f);
		for (int frame = 0; frame < 31; frame++) Player.Frame(1 / 30f);
		Assert.Equal(1, Alpha());
		Assert.True(Playing("Rain"));
		Assert.False(Playing("Snow") || Playing("Windy") || Playing("Hail"));
		// Clouds were built at scale 100 on each axis, and this weather widens x and y to 110.
		Assert.Equal(new Vector3(110, 110, 100), GameObject.Find("Clouds").transform.localScale);
		Assert.Equal(Color.grey, GameObject.Find("Mainlight").light.color);
		Assert.False(GameObject.Find("Lightning").light.enabled);
		Assert.Equal(LocationServiceStatus.Stopped, Input.location.status);
		// The same text under a decimal comma shows that the reply's numbers are read without the
		// current culture.
		SceneTests.WithDecimalComma(() => Assert.Equal("London, 11°C, light rain", Ask(51.5f, -0.12f)));
	}

	[Fact]
	public void NoNetworkLogsTheErrorAndStopsLocation () {
		// Uses the real clock, with the proxy on port 0 failing the request. The error is logged
		// and location is still stopped.
		string output = SceneTests.Start("+0", "--lat", "51.5", "--lon", "-0.12", "--seconds", "1");
		Assert.Contains("WWW Error: ", output);
		Assert.Contains("location: Stopped", output);
	}

	[Fact]
	public void TropicalStormNearManilaBringsWindRainAndLightning () {
		Assert.Equal("Manila, 29°C, tropical storm", Ask(14, 121));
		Assert.True(Playing("Windy") && Playing("Rain"));
		Assert.Equal(new Vector3(110, 110, 100), GameObject.Find("Clouds").transform.localScale);
		Assert.Equal(Color.grey, GameObject.Find("Mainlight").light.color);
		Assert.True(GameObject.Find("Lightning").light.enabled);
	}

	[Fact]
	public void ClearSkyOverCairoHidesTheClouds () {
		Assert.Equal("Cairo, 25°C, sky is clear", Ask(30, 31));
		Assert.False(GameObject.Find("Clouds").renderer.enabled);
		Assert.Equal(Color.white, GameObject.Find("Mainlight").light.color);
	}

	[Fact]
	public void LocationOffAsksNothing () {
		// With location off, the text is a single space and the service stays stopped.
		Assert.Equal(" ", Locate(false, LocationServiceStatus.Running, 0, 0, 1));
		Assert.Equal(LocationServiceStatus.Stopped, Input.location.status);
	}

	[Fact]
	public void LocationFailedIsNotAvailable () {
		Assert.Equal("Weather not available", Locate(true, LocationServiceStatus.Failed, 51.5f, -0.12f, 1));
	}

	[Fact]
	public void LocationNotReadyWithinTwentySecondsIsNotAvailable () {
		// 19 s of player time still shows nothing, while 21 s shows the failure, so the wait ends
		// between them.
		Assert.Equal("", Locate(true, LocationServiceStatus.Initializing, 51.5f, -0.12f, 19));
		Assert.Equal("Weather not available", Locate(true, LocationServiceStatus.Initializing, 51.5f, -0.12f, 21));
	}

	[Fact]
	public void FixAtZeroShowsBlank () {
		// A fix of exactly 0, 0 shows a single space, as with location off.
		Assert.Equal(" ", Locate(true, LocationServiceStatus.Running, 0, 0, 1));
	}
}
