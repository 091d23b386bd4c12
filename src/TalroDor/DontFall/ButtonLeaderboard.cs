using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.DontFall {
	public class ButtonLeaderboard : MonoBehaviour {

		void Awake(){
			GetComponent<Button>().onClick.AddListener(OnClickedOpenLeaderboard);
		}

		public void OnClickedOpenLeaderboard()
		{
	#if UNITY_ANDROID
			print("OnClickedOpenLeaderboard : works only on mobile (iOS & Android), with Very Simple Leaderboard : http://u3d.as/qxf");

	#elif UNITY_IOS
			print("OnClickedOpenLeaderboard : works only on mobile (iOS & Android), with Very Simple Leaderboard : http://u3d.as/qxf");
	#else
			print("OnClickedOpenLeaderboard : works only on mobile (iOS & Android), with Very Simple Leaderboard : http://u3d.as/qxf");
	#endif
		}
	}
}
