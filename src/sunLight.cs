/*
 * Sets the attached light's intensity from the local clock hour, in Start and again every frame: 8
 * from 05:00 through 18:59, otherwise 0.
 */
using UnityEngine;
using System;

public class sunLight : MonoBehaviour {
	public DateTime realtime;
	
	public void Start (){
		int hora;
		hora = DateTime.Now.Hour;
		
		if(hora >= 0 && hora < 5) {
			light.intensity = 0;
		}else if(hora >= 5 && hora < 19) {
			light.intensity = 8;
		}else if(hora >= 19 && hora < 24) {
			light.intensity = 0;
		}
	}
	
	public void Update (){
		int hora;
		hora = DateTime.Now.Hour;
		// Hour 4 gives 0, and hour 5 gives 8.
		if(hora >= 0 && hora < 5) {
			light.intensity = 0;
		}else if(hora >= 5 && hora < 19) {
			light.intensity = 8;
		}else if(hora >= 19 && hora < 24) {
			light.intensity = 0;
		}
	}
}
