/*
 * Bobs the object around its starting height, up to 0.1 units either way, completing one sine
 * cycle about every 3.14 seconds.
 */
using UnityEngine;

public class gemHover : MonoBehaviour {

	private float startY;
	float hover = 0.1f;
	float speed = 2f;

	void Start () {
		startY = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
				Vector3 pos = transform.position;
				pos = new Vector3 (pos.x, startY + Mathf.Sin (Time.time * speed) * hover, pos.z);
				transform.position = pos;
	}
}
