/*
 * Shows the best score as "Best: N" in the attached Text, refreshing it once per second from the
 * start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.DontFall {
	public class BestScore : MonoBehaviour {

		// Use this for initialization
		void Start () {
			InvokeRepeating("UpdateBestScore", 0f, 1f);		
		}

		void UpdateBestScore () {
			GetComponent<Text>().text = "Best: " + Util.GetBestScore();			
		}
	}
}
