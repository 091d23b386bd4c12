using UnityEngine;

namespace TalroDor.DontFall {
	public enum TouchDirection { left, right }

	/// <summary>
	/// Raises a touch (or mouse press) on the left or right half of the screen, and its release.
	/// </summary>
	public class InputTouch : MonoBehaviour {
		public delegate void TouchedDown(TouchDirection td);
		public delegate void TouchedUp();
		public static event TouchedDown OnTouchedDown;
		public static event TouchedUp OnTouchedUp;

		void Update () {
			if(Input.GetMouseButtonDown(0) && OnTouchedDown != null)
				OnTouchedDown(Input.mousePosition.x < Screen.width / 2 ? TouchDirection.left : TouchDirection.right);
			if(Input.GetMouseButtonUp(0) && OnTouchedUp != null)
				OnTouchedUp();
		}
	}
}
