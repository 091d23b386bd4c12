using UnityEngine;

public class gemRotate : MonoBehaviour {

	float angle;
	float speed = 1f;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// One degree per frame; the modulo keeps angle below 360.
		angle = (angle + speed) % 360f;//it rotates...gracefully
		transform.localRotation=Quaternion.Euler(new Vector3(0, angle, 0));//Euler rotation around the y axis
	
	}
}
