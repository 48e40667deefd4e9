/*
 * Turns on particle emission of the child named ShootingStars during the hours 0 to 7 and 17 to
 * 23, checking the local clock hour in Start and on every frame, and off on a frame at another hour.
 */
using UnityEngine;
using System;

[Serializable]
public class ShootingStars : MonoBehaviour {
	
	public System.DateTime realtime;

	public void Start () {
		int hour = System.DateTime.Now.Hour;
		
		if (hour >= 00 && hour < 8)
		{
			transform.Find("ShootingStars").particleSystem.enableEmission = true;		
		}
		else if (hour >= 17 && hour < 24)
		{
			transform.Find("ShootingStars").particleSystem.enableEmission = true;		
		}
	}
	
	/// <summary>
	/// The child is looked up by name again on each frame.
	/// </summary>
	public void Update () {
		int hour = System.DateTime.Now.Hour;
		
		if (hour >= 00 && hour < 8)
		{
			transform.Find("ShootingStars").particleSystem.enableEmission = true;		
		}
		else if (hour >= 17 && hour < 24)
		{
			transform.Find("ShootingStars").particleSystem.enableEmission = true;		
		}
		else
		{
			transform.Find("ShootingStars").particleSystem.enableEmission = false;
		}
	}
}
