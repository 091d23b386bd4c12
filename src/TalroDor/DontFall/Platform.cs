using UnityEngine;

namespace TalroDor.DontFall {
	public class Platform : MonoBehaviour {
		DontFallGameManager gm;

		void Awake () {
			gm = FindObjectOfType<DontFallGameManager>();
		}

		/// <summary>
		/// The player landed on this platform.
		/// </summary>
		public void DOPickedUp () {
			gm.AddPoint();
		}
	}
}
