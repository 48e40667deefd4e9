/*
 * Puts a new empty parent at the camera's position between the camera and its old parent; on a
 * device with a gyroscope, that parent is turned to yaw 270 and the camera rolls about its local z
 * axis each frame.
 */
using UnityEngine;
using System;

[Serializable]
public class mainGlobeGyroCam : MonoBehaviour {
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
			camParent.transform.eulerAngles = new Vector3(0,270,0);	//default up is up
			quatMult = new Quaternion(0, 0, 0.7071f, -0.7071f);			//rotate along x axis
			Screen.sleepTimeout=0;
		}
	}
	
	public void Update () {
	if(gyroBool == true){
		// Only attitude x and y feed the roll; the factor 1.4 differs from the factors in the
		// other gyro cameras, so each layer rolls by a different amount.
		quatMap = new Quaternion (0, 0, -gyro.attitude.y*1.4f, gyro.attitude.x);
		transform.localRotation = quatMap * quatMult; 						//correction quaternion
		}
	}
}
