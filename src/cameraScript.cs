/*
 * Moves the camera by the target's frame-to-frame displacement so it follows in x and z; setup
 * must run first to record oldPosition.
 */
using UnityEngine;

public class cameraScript : MonoBehaviour {

	public Transform target;
	private Vector3 oldPosition;
	void Start () 
	{
		setup ();
	}

	public void  setup()
	{

		if (target == null) {
			target = GameObject.Find ("Sphere").transform;
		} 
			oldPosition = target.position;


	}

	// Update is called once per frame
	void Update ()
	{
	}

	void LateUpdate()
	{
		if (target != null) {
			Vector3 newPosition = target.position;
			Vector3 difference = oldPosition - newPosition;
			// Dropping y keeps the camera's height fixed when the target rises or falls.
			difference.y = 0;
						transform.position = transform.position - difference;
			oldPosition = newPosition;
				}
	}
}
