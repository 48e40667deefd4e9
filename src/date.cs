/*
 * Sets the TextMesh character size and fixes the y and z position once, formats the current date
 * as weekday, day, month name and year in Start and again on every frame, and writes that text to
 * the TextMesh on every frame.
 */
using UnityEngine;
using System;

[Serializable]
public class date : MonoBehaviour {
	
	public System.DateTime currentTime;
	public string realtime;
	
	public void Start () {
		
		System.DateTime currentTime = System.DateTime.Now;
		gameObject.GetComponent<TextMesh>().characterSize = 0.35f;
		
		//#SET LOCATION
		float z = 18.57199f;
		Vector3 pos = transform.position;
		pos.z = z;
		transform.position = pos;
		
		float y = 9.5f;
		Vector3 pos2 = transform.position;
		pos2.y = y;
		transform.position = pos2;		
		
		realtime =  currentTime.ToString("dddd, dd MMMM, yyyy");
	}
	
	
	public void Update() {
		
		System.DateTime currentTime = System.DateTime.Now;
		realtime =  currentTime.ToString("dddd, dd MMMM, yyyy");
		gameObject.GetComponent<TextMesh>().text = realtime;
	
		
	}

}
