/*
 * Rotates the camera from the device gyroscope: Start inserts a new holder object between the
 * camera and its old parent, and Update then sets only the camera's local rotation inside it.
 */
using UnityEngine;

public class skyGyroCam : MonoBehaviour {

	private bool gyroBool;
	private Gyroscope gyro;
	private Quaternion quatMult;
	private Quaternion quatMap;

	
	public void Start (){
		Transform prt = transform.parent;
		GameObject camParent = new GameObject ("camParent");
		camParent.transform.position = transform.position;
		transform.parent = camParent.transform;
		camParent.transform.parent = prt;

		gyroBool = SystemInfo.supportsGyroscope;

		if (gyroBool) {
			gyro = Input.gyro;
			gyro.enabled = true;
			camParent.transform.eulerAngles = new Vector3 (0, 270, 0);
			quatMult = new Quaternion(0,0, 0.7071f, -0.7071f );
			Screen.sleepTimeout = 0;
		} 
	}
	
	public void Update (){
		if (gyroBool) {
			// Uses only attitude x and y, with y tripled.
			quatMap = new Quaternion (0, 0, -gyro.attitude.y*3, gyro.attitude.x );
			transform.localRotation = quatMap * quatMult;
		}
	}
}
