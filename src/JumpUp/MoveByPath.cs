/*
 * Moves the object along the waypoints in points1List, turning it toward its direction of travel.
 * An open path runs from first to last, then back to first, and repeats; a closed loop goes from
 * the last point straight on to the first. Update picks the mode and direction and calls one of
 * the two move methods, which advance currentWayPoint and targetWayPoint once the target is
 * reached.
 */
using UnityEngine;
using System.Collections.Generic;

namespace JumpUp
{
	public class MoveByPath : MonoBehaviour
	{
		public bool isClosedLoop = false;
		private PathLoopDirection loopDirection;

		public List<GameObject> points1List = new List<GameObject> ();

		GameObject targetWayPoint;
		int currentWayPoint = 0;
		public float speed = 4f;
		public float rotationSpeed = 0.1f;

		AudioSource audioSource;

		void Awake ()
		{
			if (GetComponent<AudioSource> ())
			{
				audioSource = GetComponent<AudioSource> ();
			}
			
		}

		void Start ()
		{
			loopDirection = PathLoopDirection.ToWard;
			// points1List must hold at least one point, or this indexing throws.
			targetWayPoint = points1List [0];
		}

		private enum PathLoopDirection
		{
			ToWard,
			BackWard
		}

		void Update ()
		{
			if (audioSource != null)
				PersistentSingleton<AudioManager>.Instance.PlayMoveObj (audioSource, transform);
			if (isClosedLoop == false)
			{
				if (currentWayPoint <= points1List.Count - 1 && loopDirection == PathLoopDirection.ToWard) 
				{
					// Exact float comparison works because MoveTowards returns the target itself
					// once it is within one step; reaching the last point turns the object back.
					if (transform.position.x == points1List [points1List.Count - 1].transform.position.x)
					{
						if (transform.position.y == points1List [points1List.Count - 1].transform.position.y)
						{
							loopDirection = PathLoopDirection.BackWard;
						}
					}
					MoveNonClosedLoop ();
				} else if (currentWayPoint >= 0 && loopDirection == PathLoopDirection.BackWard) 
				{
					if (transform.position.x == points1List [0].transform.position.x)
					{
						if (transform.position.y == points1List [0].transform.position.y)
						{
							loopDirection = PathLoopDirection.ToWard;
						}
					}
					MoveNonClosedLoop ();
				}
			} else
			{
				print ("MoveClosedLoop");
				if (currentWayPoint <= points1List.Count - 1)
				{
					if (targetWayPoint == null)
					{
						targetWayPoint = points1List [currentWayPoint];
					}
					MoveClosedLoop ();
					// Resets to the first point once the last point is reached and the target has
					// wrapped to the first point.
					if (currentWayPoint == points1List.Count)
					{
						currentWayPoint = 0;
					}
				}
			}
		}

		void MoveClosedLoop ()
		{
			// Rotate lightning
			Quaternion rot = new Quaternion ();
			// When heading up, the object faces the target; when heading level or down, it only
			// tilts 15 degrees toward the target's side.
			if (points1List [currentWayPoint].transform.position.y > transform.position.y)
			{
				Vector3 diff = (points1List [currentWayPoint].transform.position - transform.position).normalized;
				float angle = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg; 
				rot.eulerAngles = new Vector3 (0, 0, angle - 90);
			} else
			{
				float angle = 0;
				if (points1List [currentWayPoint].transform.position.x > transform.position.x)
				{
					angle = 15;
				} else
				{
					angle = -15;
				}
				rot.eulerAngles = new Vector3 (0, 0, angle);
			}

			transform.rotation = Quaternion.Slerp (transform.rotation, rot, rotationSpeed);

			//Move lightning
			Vector3 endPos = new Vector3 (targetWayPoint.transform.position.x, targetWayPoint.transform.position.y, transform.position.z);
			// Z stays at the object's own depth; only X and Y follow the target.
			transform.position = Vector3.MoveTowards (transform.position, endPos, speed * Time.deltaTime);

			if (transform.position.x == targetWayPoint.transform.position.x)
			{
				if (transform.position.y == targetWayPoint.transform.position.y)
				{
					currentWayPoint ++;
					// Past the last point the target wraps to the first; Update then resets the
					// index.
					targetWayPoint = points1List [currentWayPoint % points1List.Count];
				}
			}
		}

		void MoveNonClosedLoop ()
		{
			Vector3 diff = (points1List [currentWayPoint].transform.position - transform.position).normalized;
			float angle = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg; 
			
			Quaternion rot = new Quaternion ();
			// Subtracting 90 points the local up axis at the target, because Atan2 measures from
			// the X axis: a target straight above gives 90, so the Z angle is 0.
			rot.eulerAngles = new Vector3 (0, 0, angle - 90);
			
			// Slerp by a fixed fraction closes that share of the remaining turn each frame, so
			// turning speed depends on frame rate.
			transform.rotation = Quaternion.Slerp (transform.rotation, rot, rotationSpeed);	// rotationSpeed = 1 => last rotation;
			
			Vector3 endPos = new Vector3 (targetWayPoint.transform.position.x, targetWayPoint.transform.position.y, transform.position.z);
			transform.position = Vector3.MoveTowards (transform.position, endPos, speed * Time.deltaTime);	// speed * Time.deltaTime: distance with FPS
			
			if (transform.position.x == targetWayPoint.transform.position.x)
			{
				if (transform.position.y == targetWayPoint.transform.position.y)
				{
					// At either end the index stays put; Update flips the direction on the next
					// frame, and the following arrival steps back. With three points, arriving at
					// index 2 keeps it at 2, and the next call moves it to 1.
					if (loopDirection == PathLoopDirection.ToWard && currentWayPoint < points1List.Count - 1)
						currentWayPoint++;
					else if (loopDirection == PathLoopDirection.BackWard && currentWayPoint > 0)
						currentWayPoint--;
					targetWayPoint = points1List [currentWayPoint];
				}
			}
		}
		
	}
}
