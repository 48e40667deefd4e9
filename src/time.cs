/*
 * Shows the current local time as 24-hour HH:mm text on the object's TextMesh and refreshes it
 * every frame, while the character size is set once in Start.
 */
using UnityEngine;
using System;

public class time : MonoBehaviour {
	public DateTime currentTime;
	public string realtime;

	public void Start (){
		currentTime = DateTime.Now;
		realtime = currentTime.ToString("HH:mm");
		GetComponent<TextMesh>().text = realtime;
		GetComponent<TextMesh>().characterSize = 0.69f;
	}
	
	public void Update (){
		currentTime = DateTime.Now;
		realtime = currentTime.ToString("HH:mm");
		GetComponent<TextMesh>().text = realtime;
	}
}
