/*
 * Stand-in for the weather web service that weather.cs asks (not that service): GET
 * /data/2.1/find/city?lat=&lon=&cnt= answers the cnt places of places.csv nearest to lat, lon, in
 * the JSON that weather.cs reads by text. Its parsing needs a key after temp and after description.
 */
var places = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "places.csv")).Skip(1).Select(line => line.Split(',')).ToList();
var app = WebApplication.CreateBuilder(args).Build();

app.MapGet("/data/2.1/find/city", (double lat, double lon, int cnt) => {
	var list = places.OrderBy(p => Distance(lat, lon, double.Parse(p[1]), double.Parse(p[2]))).Take(cnt).Select(p => new {
		name = p[0],
		main = new { temp = double.Parse(p[3]), temp_min = double.Parse(p[3]), temp_max = double.Parse(p[3]) },
		weather = new[] { new { id = int.Parse(p[4]), description = p[6], main = p[5] } }
	}).ToList();
	return Results.Json(new { cod = "200", cnt = list.Count, list });
});
app.Run();

// The angle between two points on the sphere, in radians: the smaller, the nearer.
static double Distance (double lat1, double lon1, double lat2, double lon2) {
	double r = Math.PI / 180;
	double c = Math.Sin(lat1 * r) * Math.Sin(lat2 * r) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Cos((lon2 - lon1) * r);
	return Math.Acos(Math.Clamp(c, -1, 1));
}
