/*
 * Inserts a new empty parent at this object's position between the object and its old parent and,
 * if the device has a gyroscope, enables it; unlike the gyro cameras, it applies no rotation, and
 * Update does nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class initGyroHack : MonoBehaviour {
	private bool 			gyroBool;
	private Gyroscope 		gyro;
	private Quaternion		quatMult;
	private Quaternion 		quatMap;
	
	public void Start () {
		Transform originalParent = transform.parent;
		GameObject camParent = new GameObject("camParent");
		camParent.transform.position = this.transform.position;
		transform.parent = camParent.transform;
		camParent.transform.parent = originalParent;
		
		gyroBool = SystemInfo.supportsGyroscope;
		if (gyroBool == true){
			gyro = Input.gyro;
			gyro.enabled = true;
			Screen.sleepTimeout=0;
		}
	}
	
	public void Update () {
	}
}
