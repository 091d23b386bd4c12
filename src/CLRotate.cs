/*
 * Spins the object about z one full turn every rotationTime seconds, e.g. 4 gives 90 degrees per
 * second, and isClockWise makes the step negative.
 */
using UnityEngine;

public class CLRotate : MonoBehaviour {
    public float rotationTime;
    public bool isClockWise;

    // Update is called once per frame
    void Update()
    {
        Quaternion rotation = transform.rotation;
        Vector3 euler = rotation.eulerAngles;
        euler.z += (360.0f / rotationTime) * Time.smoothDeltaTime*(isClockWise ? -1 : 1);
        rotation.eulerAngles = euler;
        transform.rotation = rotation;
    }
}
