/*
 * Holds shared game state as a persistent singleton: PlayerPrefs key names, loaded character
 * sprites and particle materials, live score counters, and the pause and game-over flags. Awake
 * runs the first-launch setup, clones the coin particle prefab and fills the per-character coin
 * limits. Start records the starting camera-to-player height gap that later height checks compare
 * against.
 */
using UnityEngine;
using System.Collections.Generic;
using JumpUp;

namespace JumpUp
{
	public class GameManager : PersistentSingleton<GameManager>
	{
		public int characterPrice = 70;
		[HideInInspector]
		public Dictionary<string, int> coinLimitForCharacters = new Dictionary<string, int>();

		public string[] charactersNames;

		public ParticleSystem particleCoins;
		
		public readonly string COINS_AMOUNT_PREFS = "CoinsAmount";		
		public readonly string CHARACTER_SELECT_PREFS = "CharacterSelect";
		public readonly string IS_SOUND_ON__PREFS = "IsSoundOn";
		public readonly string SessionCount_PREFS = "SessionCount";
		public readonly string HIGH_SCORE_PREFS = "HighSore";
		public readonly string IS_TUTORIAL_DONE_PREFS = "isTutorialDone";

		public Pause PauseStatus{ get; set; }
		public Transform MainCamera{ get; set; }
		public Transform Player{ get; set; }

		public Sprite[] CharactersGamePlay{ get; private set; }

		public Sprite[] CharactersWhite{ get; private set; }

		public Sprite[] CharactersInColor{ get; private set; }

		public Material[] Materials4Particles{ get; private set; }

		public float DeltaInit{ get; private set; }

		public int Score{ get; set; }

		public int Height{ get; set; }

		public int Last{ get; set; }

		public int Best{ get; set; }

		public bool IsGameOver{ get;set; }

		public bool IsStart{ get;set; }

		public override void Awake ()
		{
			// Runs only while the session count is still zero, so sound is switched on once, on
			// the first launch, unless a choice was already saved.
			if (PlayerPrefs.GetInt (SessionCount_PREFS) == 0)
			{
				PlayerPrefs.SetInt (SessionCount_PREFS, PlayerPrefs.GetInt (SessionCount_PREFS) + 1);
				// Writes back the stored sound flag, defaulting to true when none is saved, so the
				// key exists from then on.
				PlayerPrefsX.SetBool( IS_SOUND_ON__PREFS, PlayerPrefsX.GetBool (IS_SOUND_ON__PREFS, true));
			}
			// Replaces the prefab reference with a scene instance at the origin, so later uses of
			// particleCoins act on the clone.
			particleCoins = Instantiate(particleCoins, new Vector3(0, 0, 0), Quaternion.identity);
			particleCoins.name = "particlesCoin";

			Materials4Particles = Resources.LoadAll<Material> ("TailsMaterials");

			CharactersGamePlay = Resources.LoadAll<Sprite> ("CharactersPics/CharactersGamePlay");
			CharactersWhite = Resources.LoadAll<Sprite> ("CharactersPics/Characters_White");
			CharactersInColor = Resources.LoadAll<Sprite> ("CharactersPics/Characters_InColor");

			// Skips index 0 and gives character i a limit of characterPrice * i; with the default
			// 70, names 1, 2 and 3 get 70, 140 and 210.
			for (int i = 1; i < charactersNames.Length; i++) 
				InitLimit (charactersNames[i], (characterPrice + characterPrice *(i - 1)));
		}

		void Start ()
		{
			// Needs MainCamera and Player already assigned; MenuManager.HeightUp counts height
			// while the gap is below this value.
			DeltaInit = MainCamera.position.y - Player.position.y;
			IsGameOver = false;
		}

		void InitLimit (string animal, int limit)
		{
			// Keeps the first limit for a name, so a duplicate in charactersNames does not throw.
			if (!coinLimitForCharacters.ContainsKey (animal))
				coinLimitForCharacters.Add (animal, limit); 
		}

		public void SaveScores ()
		{
  			Debug.Log("GameManager.cs 108 Best=" + Best);
			// Stores the last score every time, but raises the stored best only when it grows.
			PlayerPrefs.SetInt (MainMenuGameManager.SAVE_LASTSCORE, Last);
			if (Best > MainMenuGameManager.BestScore)
				MainMenuGameManager.BestScore = Best;
		}

		public enum Pause
		{
			Disable,
			Enable
		}

		public enum Game
		{
			Start,
			Play,
			GameOver
		}
	}
}
