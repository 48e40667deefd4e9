/*
 * Reads the device location, asks a weather service for the nearest city, and shows its name,
 * temperature and description on the attached TextMesh, while switching particle systems and scene
 * lighting to match the reported condition code. Start runs the getWeather coroutine once, and it
 * fills the public fields by plain string searches on the response. Update then redraws the text
 * every frame from those fields, or blanks it while both coordinates read zero. Scene objects are
 * looked up by the names "Clouds", "Mainlight" and "Lightning", and child objects by "Rain",
 * "Snow", "Windy" and "Hail".
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class weather : MonoBehaviour
{

	/// <summary>
	/// Holds a string such as "800", cut from the response; the condition blocks below compare it
	/// to string literals with Equals.
	/// </summary>
	public object weatherCode;
	public object nameLoc;
	/// <summary>
	/// Stays null until a fetch succeeds; Update only draws the weather text once it is set.
	/// </summary>
	public object realtempStr;
	public object weatherDes;
	public GUIStyle refreshWeather;
	
	public virtual IEnumerator getWeather()
	{
		// With location turned off by the user, the coroutine ends without starting the service or
		// changing the text.
		if (!Input.location.isEnabledByUser)
			yield break;

		Input.location.Start();
		
		// Allows up to 20 one-second waits, about 20 seconds, for the location service to leave
		// the Initializing state.
		int maxWait = 20;
		while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
		{
			yield return new WaitForSeconds(1);
			maxWait--;
		}
		if (maxWait < 1)
		{
			GetComponent<TextMesh>().text = "Weather not available";
			Input.location.Stop();
			yield break;
		}
		if (Input.location.status == LocationServiceStatus.Failed)
		{
			GetComponent<TextMesh>().text = "Weather not available";
			Input.location.Stop();
			yield break;
		}
		// A fix at exactly 0,0 counts as no location, so the text becomes a single space and no
		// request is made.
		if (Input.location.lastData.latitude == 0)
			if (Input.location.lastData.longitude == 0)
			{
				GetComponent<TextMesh>().text = " ";
				Input.location.Stop();
				yield break;
			}
		
		
		// InvariantCulture keeps a '.' decimal separator in the coordinates on devices whose
		// locale would use a comma.
		var url = "http://openweathermap.org/data/2.1/find/city?lat=" + Input.location.lastData.latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "&lon=" + Input.location.lastData.longitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "&cnt=1";
		WWW www = new WWW(url);
		yield return www;
		var weatherfull = www.text;
		// All four markers must be present because the parsing below calls Substring with their
		// IndexOf results.
		if (www.error != null || weatherfull.IndexOf("name\":") < 0 || weatherfull.IndexOf("temp\":") < 0 || weatherfull.IndexOf("description\":") < 0 || weatherfull.IndexOf("\"weather\":[{\"id\":") < 0)
		{
			Debug.Log("WWW Error: "+ (www.error ?? weatherfull));
			Input.location.Stop();
			yield break;
		}
		
		//getName
		var name1 = weatherfull.IndexOf("name\":");
		// The slice runs from the key to the next `",`; for `name":"Paris`, splitting on '"' gives
		// "name", ":", "Paris", so index 2 is the value.
		var name2 = weatherfull.IndexOf("\",", name1);
		var name3 = weatherfull.Substring(name1, name2 - name1);
		var name4 = name3.Split ('"');
		nameLoc = name4[2];
		
		//getTemp
		var t1 = weatherfull.IndexOf("temp\":");
		// The slice ends at the next comma; for `temp":285.4`, splitting on ':' leaves "285.4" at
		// index 1.
		var t2 = weatherfull.IndexOf(",", t1);
		var t3 = weatherfull.Substring(t1, t2 - t1);
		var t4 = t3.Split (':');
		
		//getDescription
		var d1 = weatherfull.IndexOf("description\":");
		// Parsed the same way as the name: index 2 after splitting on '"' is the description text.
		var d2 = weatherfull.IndexOf("\",", d1);
		var d3 = weatherfull.Substring(d1, d2 - d1);
		var d4 = d3.Split ('"');
		weatherDes = d4[2];
		
		//getCode
		var i1 = weatherfull.IndexOf("\"weather\":[{\"id\":");
		// For `"weather":[{"id":800`, splitting on ':' gives `"weather"`, `[{"id"` and `800`, so
		// index 2 is the code.
		var i2 = weatherfull.IndexOf(",", i1);
		var i3 = weatherfull.Substring(i1, i2 - i1);
		var i4 = i3.Split (':');

		weatherCode = i4[2];
		
		
		if (www.error == null)
		{

			
			//temp
			var temp =System.Single.Parse(t4[1], System.Globalization.CultureInfo.InvariantCulture);
			// The value is in kelvin; for 285.4, 285.4 - 273.15 = 12.25, and "F0" formats that as
			// "12".
			float realtemp = temp - 273.15f;
			realtempStr = realtemp.ToString("F0");


			//display
			Fade.use.StartCoroutine (Fade.use.Alpha (renderer.material, 0, 1.0f, 2.0f, EaseType.In));
			GetComponent<TextMesh>().characterSize = 0.35f;
			GetComponent<TextMesh>().text = nameLoc + ", " + realtempStr + "°C, " + weatherDes;
			
			

		}
		else
		{
			Debug.Log("WWW Error: "+ www.error);
		}
		
		
		// Codes in the 200 group start rain, enlarge the clouds to 110, grey the main light and
		// switch on lightning.
		if (Equals(weatherCode, "200") || Equals(weatherCode, "201") || Equals(weatherCode, "202") || Equals(weatherCode, "210") || Equals(weatherCode, "211") || Equals(weatherCode, "212") || Equals(weatherCode, "221") || Equals(weatherCode, "230") || Equals(weatherCode, "231") || Equals(weatherCode, "232")) 
		{
			transform.Find("Rain").particleSystem.Play();
			Vector3 cloudScale = GameObject.Find("Clouds").transform.localScale;
			cloudScale.x = 110;
			cloudScale.y = 110;
			GameObject.Find("Clouds").transform.localScale = cloudScale;
			GameObject.Find("Mainlight").light.color = Color.grey;
			GameObject.Find("Lightning").light.enabled = true;
			
		}
		
		// The 300 group gets rain, larger clouds and grey light, but no lightning.
		if (Equals(weatherCode, "300") || Equals(weatherCode, "301") || Equals(weatherCode, "302") || Equals(weatherCode, "310") || Equals(weatherCode, "311") || Equals(weatherCode, "312") || Equals(weatherCode, "321")) 
		{
			transform.Find("Rain").particleSystem.Play();
			Vector3 cloudScale = GameObject.Find("Clouds").transform.localScale;
			cloudScale.x = 110;
			cloudScale.y = 110;
			GameObject.Find("Clouds").transform.localScale = cloudScale;
			GameObject.Find("Mainlight").light.color = Color.grey;
		}
		
		
		if (Equals(weatherCode, "500") || Equals(weatherCode, "501") || Equals(weatherCode, "502") || Equals(weatherCode, "503") || Equals(weatherCode, "504") || Equals(weatherCode, "511") || Equals(weatherCode, "520") || Equals(weatherCode, "521") || Equals(weatherCode, "522")) 
		{
			transform.Find("Rain").particleSystem.Play();
			Vector3 cloudScale = GameObject.Find("Clouds").transform.localScale;
			cloudScale.x = 110;
			cloudScale.y = 110;
			GameObject.Find("Clouds").transform.localScale = cloudScale;
			GameObject.Find("Mainlight").light.color = Color.grey;
		}
		
		// The 600 group gets snow with a white main light.
		if (Equals(weatherCode, "600") || Equals(weatherCode, "601") || Equals(weatherCode, "602") || Equals(weatherCode, "611") || Equals(weatherCode, "621")) 
		{
			transform.Find("Snow").particleSystem.Play();
			Vector3 cloudScale = GameObject.Find("Clouds").transform.localScale;
			cloudScale.x = 110;
			cloudScale.y = 110;
			GameObject.Find("Clouds").transform.localScale = cloudScale;
			GameObject.Find("Mainlight").light.color = Color.white;
		}
		
		// Codes 800 to 804 form one chain, so only one branch runs: 800 hides the clouds, 801 to
		// 803 show them at 100, and 804 shows them at 110.
		if (Equals(weatherCode, "800")) 
		{
			GameObject.Find("Clouds").renderer.enabled = false;
			GameObject.Find("Mainlight").light.color = Color.white;
			
		}
		else if (Equals(weatherCode, "801") || Equals(weatherCode, "802") || Equals(weatherCode, "803"))
		{
			GameObject.Find("Clouds").renderer.enabled = true;
			Vector3 cloudScale = GameObject.Find("Clouds").transform.localScale;
			cloudScale.x = 100;
			cloudScale.y = 100;
			GameObject.Find("Clouds").transform.localScale = cloudScale;
			GameObject.Find("Mainlight").light.color = Color.white;
		}
		else if (Equals(weatherCode, "804"))
		{
			GameObject.Find("Clouds").renderer.enabled = true;
			Vector3 cloudScale = GameObject.Find("Clouds").transform.localScale;
			cloudScale.x = 110;
			cloudScale.y = 110;
			GameObject.Find("Clouds").transform.localScale = cloudScale;
			GameObject.Find("Mainlight").light.color = Color.white;
		}
		
		// 901 matches this block and also the next one, so it gets wind, rain and lightning
		// together.
		if (Equals(weatherCode, "900") || Equals(weatherCode, "901") || Equals(weatherCode, "902") || Equals(weatherCode, "905")) 
		{
			transform.Find("Windy").particleSystem.Play();
			Vector3 cloudScale = GameObject.Find("Clouds").transform.localScale;
			cloudScale.x = 110;
			cloudScale.y = 110;
			GameObject.Find("Clouds").transform.localScale = cloudScale;
			GameObject.Find("Mainlight").light.color = Color.grey;
		}
		
		if (Equals(weatherCode, "901")) 
		{
			transform.Find("Rain").particleSystem.Play();
			GameObject.Find("Lightning").light.enabled = true;
		}
		
		if (Equals(weatherCode, "906")) 
		{
			transform.Find("Hail").particleSystem.Play();
			GameObject.Find("Mainlight").light.color = Color.white;
			
		}
		
		Input.location.Stop();
	}
	
	public virtual void Start ()
	{
		// Runs once per component start; nothing here fetches the weather again later.
		StartCoroutine(getWeather());
	}
	
	public virtual void Update()
	{
		// Both coordinates at zero blank the text every frame, even after a fetch has filled the
		// fields.
		if (Input.location.lastData.latitude == 0)
			if (Input.location.lastData.longitude == 0)
			{
				GetComponent<TextMesh>().text = " ";
				
				return ;
			}
		
		if (realtempStr != null)
		{
			GetComponent<TextMesh>().characterSize = 0.35f;
			GetComponent<TextMesh>().text = nameLoc + ", " + realtempStr + "°C, " + weatherDes;
		}
	}
	
	public virtual void OnGUI()
	{
	}
	
}
