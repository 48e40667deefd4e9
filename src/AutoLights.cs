/*
 * Shows this object's renderer from 0:00 to 7:59 and from 17:00 to 23:59 and hides it from 8:00 to
 * 16:59, checking the local clock hour in Start and again on every frame.
 */
using UnityEngine;
using System;

[Serializable]
public class AutoLights : MonoBehaviour {
	
	public System.DateTime realtime;
	
	public void Start () {
		int hour = System.DateTime.Now.Hour;
		
		if (hour >= 00 && hour < 8)
		{
			renderer.enabled = true;
		}
		else if (hour >= 8 && hour < 17)
		{
			renderer.enabled = false;
		}		
		else if (hour >= 17 && hour < 24)
		{
			renderer.enabled = true;
		}
		
	}
	
	public void Update () {
		int hour = System.DateTime.Now.Hour;
		
		if (hour >= 00 && hour < 8)
		{
			renderer.enabled = true;
		}
		else if (hour >= 8 && hour < 17)
		{
			renderer.enabled = false;
		}
		else if (hour >= 17 && hour < 24)
		{
			renderer.enabled = true;
		}
	}
}
