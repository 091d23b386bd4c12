/*
 * Swings the object about Z between +angle and -angle with a cosine ease, starting at -angle; with
 * speed 2, one full swing there and back takes about 3.14 seconds.
 */
using UnityEngine;

namespace JumpUp
{
	public class MovePendulum : MonoBehaviour
	{

		public float speed = 2f;
		public float angle = 45;
		float startTime = 0;
		Quaternion qStart;
		Quaternion qEnd;

		// Use this for initialization
		void Start ()
		{
			qStart = Quaternion.Euler (transform.eulerAngles.x, transform.eulerAngles.y, angle);
			qEnd = Quaternion.Euler (transform.eulerAngles.x, transform.eulerAngles.y, -angle);
		}

		// Update is called once per frame
		void Update ()
		{
			startTime += Time.deltaTime;
			transform.rotation = Quaternion.Lerp (qStart, qEnd, (Mathf.Sin (startTime * speed + Mathf.PI / 2) + 1) / 2);
		}


	}
}
