using UnityEngine;

public class RotatObject : MonoBehaviour {
    public GameObject GunRotation;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
	    // Speed is static, so every tank shares this one value.
	    if (RTCTankController.speed >= 5) 
        {
        }
	}
}
