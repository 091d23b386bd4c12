/*
 * Turns keyboard and touch input into left and right jumps on the PlayerManager singleton.
 */
using UnityEngine;

namespace JumpUp
{
	public class InputManager : MonoBehaviour
	{
		void Start ()
		{
			Input.multiTouchEnabled = true;
		}

		void Update ()
		{
			// A or Left arrow wins when both sides are pressed in the same frame, because the
			// right check sits in the else branch.
			if (Input.GetKeyDown (KeyCode.A) || Input.GetKeyDown (KeyCode.LeftArrow))
			{
				PersistentSingleton<PlayerManager>.Instance.JumpLeft ();
			}
			else if (Input.GetKeyDown (KeyCode.D) || Input.GetKeyDown (KeyCode.RightArrow))
			{
				PersistentSingleton<PlayerManager>.Instance.JumpRight ();
			}

			if (Input.touchCount > 0)
			{
				for (int i = 0; i < Input.touchCount; i++)
				{
					// Ignores touches in the top sixth of the screen; with a height of 1200, only
					// touches below y = 1000 count. Each new touch fires one jump.
					if (Input.GetTouch (i).position.y < Screen.height / 1.2f)
					{
						if (Input.GetTouch (i).position.x < Screen.width / 2)
						{
							if (Input.GetTouch (i).phase == TouchPhase.Began)
							{
								PersistentSingleton<PlayerManager>.Instance.JumpLeft ();
							}
						}
						if (Input.GetTouch (i).position.x > Screen.width / 2)
						{
							if (Input.GetTouch (i).phase == TouchPhase.Began)
							{
								PersistentSingleton<PlayerManager>.Instance.JumpRight ();
							}
						}
					}
				}
			}
		}
	}
}
