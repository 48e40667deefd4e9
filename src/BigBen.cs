/*
 * Plays this object's AudioSource when the local clock reads minute 59, second 59, checking in
 * Start and again on every frame during that second unless it is already playing.
 */
using UnityEngine;
using System;

[Serializable]
public class BigBen : MonoBehaviour {
	
	public  System.DateTime realtime;
	
	public void Start () {
		System.DateTime rTime = System.DateTime.Now;
		if (rTime.Minute == 59 && rTime.Second == 59){ 
			audio.Play();
		}	
	}
	
	
	public void Update () {
		System.DateTime rTime = System.DateTime.Now;
		if (rTime.Minute == 59 && rTime.Second == 59 && !audio.isPlaying){ 
			audio.Play();
		}				
	}	
}
