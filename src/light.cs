/*
 * Sets this object's light intensity from the local clock hour: it rises by 0.1 per hour from 0.1
 * at 5:00 to 0.7 at 11:00, holds 0.7 until 14:59, then falls to 0.1 from 18:00 through 4:59. Start
 * sets the value at once, and Update keeps it current.
 */
using UnityEngine;
using System;

[Serializable]
public class light : MonoBehaviour {
	public System.DateTime realtime;	
	
	public void Start () {
		int hour = System.DateTime.Now.Hour;
		
		if (hour >= 00 && hour < 05){
		   	light.intensity = 0.1f;
			}
		else if (hour >= 05 && hour < 06){
		   	light.intensity = 0.1f;
			}
		else if (hour >= 06 && hour < 07){
		   	light.intensity = 0.2f;
			}
		else if (hour >= 07 && hour < 08){
		   	light.intensity = 0.3f;
			}
		else if (hour >= 08 && hour < 09){
		   	light.intensity = 0.4f;
			}
		else if (hour >= 09 && hour < 10){
		   	light.intensity = 0.5f;
			}
		else if (hour >= 10 && hour < 11){
		   	light.intensity = 0.6f;
			}
		else if (hour >= 11 && hour < 12){
		   	light.intensity = 0.7f;
			}
		else if (hour >= 12 && hour < 15){
			light.intensity = 0.7f;
			}
		else if (hour >= 15 && hour < 16){
		   	light.intensity = 0.6f;
			}
		else if (hour >= 16 && hour < 17){
		   	light.intensity = 0.4f;
			}
		else if (hour >= 17 && hour < 18){
		   	light.intensity = 0.2f;
			}
		else if (hour >= 18 && hour < 24){
		   	light.intensity = 0.1f;
			}
	}
	
	/// <summary>
	/// This is the same table as in Start, so a change to any band must be made in both places. The
	/// ranges are half-open and cover hours 0 to 23, so each hour matches exactly one branch; for
	/// example, hour 16 gives 0.4 and hour 17 gives 0.2.
	/// </summary>
	public void Update () {
		int hour = System.DateTime.Now.Hour;
		
		if (hour >= 00 && hour < 05){
		   	light.intensity = 0.1f;
			}
		else if (hour >= 05 && hour < 06){
		   	light.intensity = 0.1f;
			}
		else if (hour >= 06 && hour < 07){
		   	light.intensity = 0.2f;
			}
		else if (hour >= 07 && hour < 08){
		   	light.intensity = 0.3f;
			}
		else if (hour >= 08 && hour < 09){
		   	light.intensity = 0.4f;
			}
		else if (hour >= 09 && hour < 10){
		   	light.intensity = 0.5f;
			}
		else if (hour >= 10 && hour < 11){
		   	light.intensity = 0.6f;
			}
		else if (hour >= 11 && hour < 12){
		   	light.intensity = 0.7f;
			}
		else if (hour >= 12 && hour < 15){
			light.intensity = 0.7f;
			}
		else if (hour >= 15 && hour < 16){
		   	light.intensity = 0.6f;
			}
		else if (hour >= 16 && hour < 17){
		   	light.intensity = 0.4f;
			}
		else if (hour >= 17 && hour < 18){
		   	light.intensity = 0.2f;
			}
		else if (hour >= 18 && hour < 24){
		   	light.intensity = 0.1f;
			}
	}
}
