/*
 * Sets this object's light intensity to 8 from 0:00 to 6:59 and from 17:00 to 23:59, and to 0 from
 * 7:00 to 16:59, by the local clock hour in Start and on every frame.
 */
using UnityEngine;
using System;

[Serializable]
public class moonLight : MonoBehaviour {
	
	public System.DateTime realtime;
	
	public void Start () {
		int hour = System.DateTime.Now.Hour;
		
		if (hour >= 00 && hour < 07)
		{
			light.intensity = 8;		
		}
		else if (hour >= 07 && hour < 17)
		{
			light.intensity = 0;		
		}		
		else if (hour >= 17 && hour < 24)
		{
			light.intensity = 8;		
		}
		
	}
	
	public void Update () {
		int hour = System.DateTime.Now.Hour;
		
		if (hour >= 00 && hour < 07){
			light.intensity = 8;	
		}
		else if (hour >= 07 && hour < 17){
			light.intensity = 0;
		}		
		else if (hour >= 17 && hour < 24){
			light.intensity = 8;	
		}
	}
}
