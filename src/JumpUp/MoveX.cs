/*
 * Moves an object at a steady speed along its local axes. It reverses when it meets a cloud on the
 * side it is heading toward, judged against the camera's X.
 */
using UnityEngine;

namespace JumpUp
{
	public class MoveX : MonoBehaviour
	{
		public enum Direction 
		{
			ToLeft,
			ToRight
		}

		public Direction objDirection;
		public float speedX;   
		public float speedY;   
		public bool isRotateY = true;
		Rigidbody2D objRigidBody;
		GameManager gameManager;
		Transform movedObj;
		AudioSource audioSource;

		void Awake ()
		{
			objRigidBody = GetComponent<Rigidbody2D> ();
			objRigidBody.mass = 100;
			
			Transform parent = this.transform.parent;
			// When the parent's name contains EnemyXHeliCopter, the parent is moved instead and
			// its rotation cleared; the object must have a parent, or reading its name throws.
			if (parent.name.Contains ("EnemyXHeliCopter"))
			{
				movedObj = parent;
				movedObj.eulerAngles = Vector3.zero;
			} else
			{
				movedObj = this.transform;
			}
			if (GetComponent<AudioSource> ())
			{
				audioSource = GetComponent<AudioSource> ();
			}
		}

		void Start ()
		{
			gameManager = PersistentSingleton<GameManager>.Instance;

			if (objDirection == Direction.ToLeft)
			{
				// ToLeft negates the inspector speed, and ToRight forces it positive.
				speedX = -speedX;
			}
			else 
			{
				speedX = Mathf.Abs (speedX);
			}
		}

		void Update ()
		{
			if (audioSource != null)
				PersistentSingleton<AudioManager>.Instance.PlayMoveObj (audioSource, transform);
			// Translate works in local space, so after a 180 degree Y turn the same positive
			// speedX carries the object the other way.
			movedObj.Translate (Vector3.right * speedX * Time.deltaTime);
			movedObj.Translate (Vector3.up * speedY * Time.deltaTime);
		}

		void OnCollisionEnter2D(Collision2D coll)
		{
			Debug.Log("Coll-> " + coll.gameObject.name);
			if (coll.gameObject.name.Contains("Cloud"))
			{
				Debug.Log("<color=green>Collcloud</color>");
				MoveCorrect (coll.transform);
			}
		}
		void OnTriggerEnter2D (Collider2D other)
		{
			if (other.gameObject.name.Contains ("Cloud"))
			{
				MoveCorrect (other.transform);
			}
		}

		void MoveCorrect (Transform tr)
		{
			if (tr.position.x > gameManager.MainCamera.position.x && objDirection == Direction.ToRight)
			{
				Move ();
			}
			else if (tr.position.x < gameManager.MainCamera.position.x && objDirection == Direction.ToLeft)
			{
				Move ();
			}
		}

		void Move ()
		{
			speedY = -speedY;
			if (objDirection == Direction.ToRight)
			{
				objDirection = Direction.ToLeft;
			} else
			{
				objDirection = Direction.ToRight;
			}
			// With isRotateY, the Y turn flips the local right axis and so reverses horizontal
			// motion; otherwise speedX is negated instead.
			if (isRotateY)
			{
				movedObj.transform.eulerAngles = new Vector3 (0,
					movedObj.transform.eulerAngles.y + 180, movedObj.transform.eulerAngles.z);
			} else if (!isRotateY)
			{
				speedX = -speedX;
			}
		}
	}
}
