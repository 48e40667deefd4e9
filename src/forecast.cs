/*
 * Parses the first day of a fixed daily-forecast JSON string by splitting on text markers instead
 * of using a JSON parser, then prints that day's date, day temperature and weather description,
 * followed by its morning, evening and night temperatures. Each field is found by its position
 * after a split, so the key order within an entry must stay as it is. Only Start does any work.
 */
using UnityEngine;
using System;

[Serializable]
public class forecast : MonoBehaviour {
	
	
	public void Start () {
			var google = "{\"cod\":\"200\",\"calctime\":0.0288,\"cnt\":8,\"list\":["+
		"{\"dt\":1358079057,\"temp\":0.66000000000003,\"night\":0.28000000000003,\"eve\":0.76000000000005,\"morn\":0.66000000000003,\"pressure\":1013.25,\"humidity\":89.3,\"weather\":[{\"id\":800,\"main\":\"Clear\",\"description\":\"sky is clear\",\"icon\":\"01n\"}],\"speed\":6.47,\"deg\":174},"+
		"{\"dt\":1358165478,\"temp\":3.88,\"night\":0.16000000000003,\"eve\":1.24,\"morn\":0.97000000000003,\"pressure\":1013.25,\"humidity\":87.7,\"weather\":[{\"id\":500,\"main\":\"Rain\",\"description\":\"light rain\",\"icon\":\"10d\"}],\"speed\":5.92,\"deg\":182},"+
		"{\"dt\":1358251899,\"temp\":0.93000000000001,\"night\":-5.45,\"eve\":-2.96,\"morn\":0.04000000000002,\"pressure\":1013.25,\"humidity\":93.9,\"weather\":[{\"id\":800,\"main\":\"Clear\",\"description\":\"sky is clear\",\"icon\":\"02d\"}],\"speed\":4.99,\"deg\":347},"+
		"{\"dt\":1358338319,\"temp\":-0.31999999999999,\"night\":-3.99,\"eve\":-2.99,\"morn\":-4.1,\"pressure\":1013.25,\"humidity\":89.5,\"weather\":[{\"id\":803,\"main\":\"Clouds\",\"description\":\"broken clouds\",\"icon\":\"04d\"}],\"speed\":4.33,\"deg\":24},"+
		"{\"dt\":1358424739,\"temp\":-0.22999999999996,\"night\":-5.33,\"eve\":-3.94,\"morn\":-4.22,\"pressure\":1013.25,\"humidity\":88.7,\"weather\":[{\"id\":800,\"main\":\"Clear\",\"description\":\"sky is clear\",\"icon\":\"01d\"}],\"speed\":2.87,\"deg\":6},"+
		"{\"dt\":1358511157,\"temp\":0.67000000000002,\"night\":-5.62,\"eve\":-2.79,\"morn\":-2.77,\"pressure\":1013.25,\"humidity\":98.5,\"weather\":[{\"id\":601,\"main\":\"Snow\",\"description\":\"snow\",\"icon\":\"13d\"}],\"speed\":5.21,\"deg\":139},"+
		"{\"dt\":1358597576,\"temp\":-0.66999999999996,\"night\":-3.73,\"eve\":-6.62,\"morn\":-3.88,\"pressure\":1013.25,\"humidity\":91.2,\"weather\":[{\"id\":601,\"main\":\"Snow\",\"description\":\"snow\",\"icon\":\"13d\"}],\"speed\":2.26,\"deg\":34},"+
		"{\"dt\":1358683993,\"temp\":1.8,\"night\":0.66000000000003,\"eve\":0.66000000000003,\"morn\":-1.28,\"pressure\":1013.25,\"humidity\":95.5,\"weather\":[{\"id\":803,\"main\":\"Clouds\",\"description\":\"broken clouds\",\"icon\":\"04d\"}],\"speed\":5.93,\"deg\":171}"+"]}";
		
		// Splitting on the dt key leaves the header in dates[0] and one entry per day from
		// dates[1] onwards, each beginning with its dt number, for example 1358079057.
		var dates =  google.Split(new [] { "{\"dt\":" }, StringSplitOptions.None);
		
		var date1st = dates[1].Split(',');
		var dayTime = date1st[0];
		
		// dt is read as Unix seconds: it is converted to ticks and shifted by the tick count at the
		// Unix epoch, and then formatted as day and short month.
		var firstDate = new DateTime( uint.Parse(dayTime) * TimeSpan.TicksPerSecond + DateTime.UnixEpoch.Ticks);
		var dayMonth = firstDate.ToString("dd MMM");
		
		// The comma split of the first entry gives temps[1] temp, [2] night, [3] eve, [4] morn,
		// [5] pressure, [6] humidity, [7] weather id, [8] main and [9] description.
		var temps = dates[1].Split(',');
		
		var tempDayArr = temps[1].Split(':');
		var tempDay = float.Parse(tempDayArr[1], System.Globalization.CultureInfo.InvariantCulture);
		// F0 rounds to whole degrees, so 0.66000000000003 prints as 1°C.
		var tempDayString = tempDay.ToString("F0")+"°C";
		
		var tempEveArr = temps[3].Split(':');
		var tempEve = float.Parse(tempEveArr[1], System.Globalization.CultureInfo.InvariantCulture);
		var tempEveString = tempEve.ToString("F0")+"°C";
		
		var tempNightArr = temps[2].Split(':');
		var tempNight = float.Parse(tempNightArr[1], System.Globalization.CultureInfo.InvariantCulture);
		var tempNightString = tempNight.ToString("F0")+"°C";
		
		var tempMornArr = temps[4].Split(':');
		var tempMorn = float.Parse(tempMornArr[1], System.Globalization.CultureInfo.InvariantCulture);
		var tempMornString = tempMorn.ToString("F0")+"°C";
	
		// temps[9] holds description:"sky is clear"; splitting on the colon and then on the quote
		// marks leaves the text at index 1.
		var weather = temps[9].Split(':');
		var weatherText = weather[1].Split('"');
		var weatherString = weatherText[1];
		
		print(dayMonth + ": " + tempDayString + " | "+weatherString);
		print("morning: "+ tempMornString + " | evening: "+ tempEveString + " | night: "+ tempNightString);
		
	}
	
	public void Update () {
		
	}
}
