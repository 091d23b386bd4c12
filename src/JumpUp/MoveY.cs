/*
 * Moves the object up and down along its local Y axis between its starting height and the height
 * of endLimit, easing each frame with SmoothDamp. Start records both heights. Each Update picks
 * the direction from the current height, then moves one step toward that limit. If an AudioSource
 * is attached, Update also hands it to the audio manager.
 */
using UnityEngine;

namespace JumpUp
{
	public class MoveY : MonoBehaviour
	{
		public enum YDirection{ToEnd, ToStart}
		public GameObject endLimit;
		/// <summary>
		/// Each target sits this far past its limit, because SmoothDamp only approaches a target;
		/// overshooting lets DirectionDefine see the limit crossed and flip.
		/// </summary>
		const float Y_OFFSET = 0.1f;
		public YDirection currentDirection;
		public float smoothTime = 1;
		/// <summary>
		/// SmoothDamp keeps the current speed in velocity.y between frames; both directions share
		/// it, so speed carries across a flip.
		/// </summary>
		Vector3 velocity = Vector3.zero;
		float endPosY;
		float startPosY;


		AudioSource audioSource;
		void Awake ()
		{
			if (GetComponent<AudioSource> ()) {
				audioSource = GetComponent<AudioSource> ();
			}
		}

		#region Unity callbacks

		void Start ()
		{
			endPosY = endLimit.transform.localPosition.y;
			startPosY = transform.localPosition.y;
			if (currentDirection == YDirection.ToStart)
				transform.localPosition = new Vector3 (transform.localPosition.x, endPosY, transform.localPosition.z);
		}


		void Update ()
		{
			DirectionDefine ();
			Move ();
			if (audioSource != null)
				AudioManager.Instance.PlayMoveObj (audioSource, transform);
		}

		#endregion

		void DirectionDefine ()
		{
			// Between the two limits the direction is left unchanged, so the object keeps heading
			// the way it was going.
			if (transform.localPosition.y > startPosY)
				currentDirection = YDirection.ToEnd;
			else if (transform.localPosition.y <= endPosY)
				currentDirection = YDirection.ToStart;
		}

		void Move ()
		{
			if (currentDirection == YDirection.ToEnd)
				transform.localPosition = new Vector3 (transform.localPosition.x, 
					Mathf.SmoothDamp (transform.localPosition.y, endPosY - Y_OFFSET, ref velocity.y, smoothTime), transform.localPosition.z);
			else if (currentDirection == YDirection.ToStart)
				transform.localPosition = new Vector3 (transform.localPosition.x, 
					Mathf.SmoothDamp (transform.localPosition.y, startPosY + Y_OFFSET, ref velocity.y, smoothTime), transform.localPosition.z);
		}
	}

}
