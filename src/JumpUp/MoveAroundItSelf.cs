/*
 * Orbits the object around moveAround's position about the Z axis at angle/time degrees per second
 * (90 with the defaults). It plays its move sound each frame when it has an AudioSource.
 */
using UnityEngine;

namespace JumpUp
{
	public class MoveAroundItSelf : MonoBehaviour
	{

		Vector3 axis = Vector3.forward;
		public float angle = 360;
		public float time = 4;
		public GameObject moveAround;
		AudioSource audioSource;

		void Awake ()
		{
			if (GetComponent<AudioSource> ())
			{
				audioSource = GetComponent<AudioSource> ();
			}
			
		}
		// Update is called once per frame
		void Update ()
		{
			if (audioSource != null)
				PersistentSingleton<AudioManager>.Instance.PlayMoveObj (audioSource, transform);
			transform.RotateAround (moveAround.transform.position, axis, angle * Time.deltaTime / time);
		}

	}
}
