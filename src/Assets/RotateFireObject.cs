/* Class RotateFireObject for rotation rabbot
 */

using UnityEngine;

public class RotateFireObject : MonoBehaviour {
	public JoyStickFire TankJoyStick;
	private float rotationRightLeft;
	private float rotationUpDown;
	private float rotationYvalue, rotationZvalue;
	private float speed=4f;
	private bool rotaten;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The joystick is found by tag every frame, and this throws if no "PlayerJoyStick" exists.
		TankJoyStick = GameObject.FindGameObjectWithTag ("PlayerJoyStick").GetComponent<JoyStickFire>();
		rotationYvalue = transform.eulerAngles.y;
		rotationZvalue = transform.eulerAngles.z;
		// The turn is in degrees per frame and not scaled by Time.deltaTime, so an input of 1
		// turns 4 degrees each frame.
		rotationRightLeft = TankJoyStick.Horizontal () * speed;
		transform.Rotate (0, rotationRightLeft, 0);

	}
}
