using UnityEngine;
using System;

public class time : MonoBehaviour {
	public DateTime currentTime;
	public string realtime;

	public void Start (){
		currentTime = DateTime.Now;
		realtime = currentTime.ToString("HH:mm");
		(GetComponent(typeof(TextMesh)) as TextMesh).text = realtime;
		(GetComponent(typeof(TextMesh)) as TextMesh).characterSize = 0.69f;
	}
	
	public void Update (){
		currentTime = DateTime.Now;
		realtime = currentTime.ToString("HH:mm");
		(GetComponent(typeof(TextMesh)) as TextMesh).text = realtime;
	}
}
