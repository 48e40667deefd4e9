/*
 * Sets the screen sleep timeout on Awake; Start and Update are empty.
 */
using UnityEngine;

public class stayAwake : MonoBehaviour {
	public void Awake (){
		Screen.sleepTimeout = -1;
	}
	
	public void Start (){
	}
	
	public void Update (){
	}
}
