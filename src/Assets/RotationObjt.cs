using UnityEngine;
/* class using to turn the object towards the gun direction
    while the tank moves fast enough
 */
public class RotationObjt : MonoBehaviour {
	public Transform GunDirection,TireDirection;
	Quaternion CurrentRotation;
	private float GunRotationY;
	private float CurrentRotationY;
	 void Update()
	{
		// At speed 5 or more, the body eases toward the gun rotation captured while slower, and
		// the gun is held there. Below 5, the captured rotation follows the gun.
		if (RTCTankController.speed >= 5f&&transform.rotation != CurrentRotation) {
			// At 100 fps the factor is 0.01 × 0.5, closing 0.5% of the remaining angle per frame.
			transform.rotation=Quaternion.Slerp(transform.rotation,CurrentRotation,Time.deltaTime*.5f);
			GunDirection.rotation=CurrentRotation;
		} else {
			CurrentRotation=GunDirection.rotation;
		}

	}
}
