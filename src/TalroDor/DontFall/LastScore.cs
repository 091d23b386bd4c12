/*
 * Shows the last score as "Last: N", refreshing it each second, unless the main menu reports a
 * selected mode, which hides this object instead.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.DontFall {
	public class LastScore : MonoBehaviour {

		// Use this for initialization
		void Start () {
			if( !MainMenuGameManager.IsSelectedMode)
				InvokeRepeating("UpdateLastScore", 0f, 1f);		
			else
			{
				gameObject.SetActive(false);
			}
		}

		void UpdateLastScore () {
				GetComponent<Text>().text = "Last: " + Util.GetLastScore();
		}
	}
}
