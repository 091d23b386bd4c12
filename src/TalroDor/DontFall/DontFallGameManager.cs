using UnityEngine;

namespace TalroDor.DontFall {
	public class DontFallGameManager : MonoBehaviour {
		public bool isStarted;

		Player player;
		SoundManager soundManager;
		int points;
		int score;

		void Awake () {
			player = FindObjectOfType<Player>();
			soundManager = FindObjectOfType<SoundManager>();
		}

		// Use this for initialization
		void Start () {
			// The run's score goes on from the last game's.
			score = Util.GetLastScore();
			isStarted = true;
			player.DOEnableTouch();
		}

		/// <summary>
		/// A platform landed on gives a point; in a random run, nClearCount points win.
		/// </summary>
		public void AddPoint () {
			points++;
			score++;
			soundManager.PlayPointSound(points);
			if(!MainMenuGameManager.IsSelectedMode && points >= MainMenuGameManager.nClearCount) {
				isStarted = false;
				Util.SetLastScore(score);
				MainMenuGameManager.GoWin();
			}
		}

		public void OnGameOver () {
			isStarted = false;
			Util.SetLastScore(score);
			soundManager.PlayGameOverSound(MainMenuGameManager.GoLose);
		}
	}
}
