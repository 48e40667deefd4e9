/*
 * On each frame, writes the current local second as two digits, such as 07, to this object's
 * TextMesh; the text is set only from Update.
 */
using UnityEngine;
using System;

[Serializable]
public class seconds : MonoBehaviour {
	
	public System.DateTime currentTime;
	public string realtime;
	
	public void Start () {
		
	}
	
	
	public void Update() {
		
		System.DateTime currentTime = System.DateTime.Now;
		
		realtime =  currentTime.ToString("ss");
		gameObject.GetComponent<TextMesh>().text = realtime;
	
		
	}
}
