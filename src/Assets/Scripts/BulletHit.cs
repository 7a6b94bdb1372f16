/*BulletHit shake the object it sit on for a moment when the gun fire*/

using UnityEngine;

public class BulletHit : MonoBehaviour
{
    // set by FireScript when the gun fire
    public static bool shakeObject;
    private float shakeTime;
    private Vector3 startPosition;

    void Update()
    {
        if (!shakeObject)
        {
            return;
        }
        // Start is captured only when a shake begins, so the object returns to its original spot.
        if (shakeTime <= 0)
        {
            startPosition = transform.localPosition;
        }
        shakeTime += Time.deltaTime;
        if (shakeTime < 0.2f)
        {
            // Sin(shakeTime * 100) runs 20 radians in 0.2 s, about three bobs of 0.05 units.
            transform.localPosition = startPosition + Vector3.up * (0.05f * System.MathF.Sin(shakeTime * 100));
        }
        else
        {
            // end where it started
            transform.localPosition = startPosition;
            shakeTime = 0;
            shakeObject = false;
        }
    }
}
