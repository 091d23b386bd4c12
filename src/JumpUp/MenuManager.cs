/*
 * Drives the in-game UI and score flow as a persistent singleton. Awake finds child panels,
 * buttons and texts by object name. Start resets the round's counters in GameManager and shows the
 * gameplay panel, and BtnPlay and BtnReviveWatchedAd call it again to reset a round. ScoreUp and
 * HeightUp advance the counters during play, while the button handlers switch panels. OnRestart
 * and OnRevive broadcast restarts and revives to the handlers that EventManager subscribes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace JumpUp{
public class MenuManager : PersistentSingleton<MenuManager>
{
	public static event MenuAction OnRestart;
	public static event MenuAction OnRevive;

	public GameObject textScore;
	public GameObject textLast;
	public GameObject textBest;
	public GameObject textCoins;
	public GameObject textTapToPlay;
	public GameObject tutorial;
	public GameObject scoreEnd;
	public GameObject highScoreEnd;
	public GameObject coinsEnd;
	public GameObject menuInGamePlay;
	public GameObject menuEnd;
	public GameObject menuRevive;
	public GameObject menuCharacters;
	public Sprite iconPlay;
	public Sprite iconPause;
	public Sprite iconSoundOn;
	public Sprite iconSoundOff;

	[HideInInspector]
	public Text txtCompScore;
	[HideInInspector]
	public Text txtCompLast;
	[HideInInspector]
	public Text txtCompBest;
	[HideInInspector]
	public Text txtCompCoins;
	[HideInInspector]
	public Text txtCompScoreEnd;
	[HideInInspector]
	public Text txtCompCoinsEnd;
	[HideInInspector]
	public Text txtCompCountRevive;
	[HideInInspector]
	public Text txtCompRewardCoins;
	[HideInInspector]
	public Text txtCompCoinsToNext;
	[HideInInspector]
	public Text txtCompCharacterName;

	[HideInInspector]
	public GameObject panelReward;
	[HideInInspector]
	public GameObject btnVideoReward;

	Image imagePauseIcon;
	Image imgSound;

	[HideInInspector]
	public List<Character> characterSripts = new List<Character> ();

	GameManager gameManager;
	GameOverMenuBehavior menuBehavior;
	private bool canRevive = true;

	public System.Collections.Generic.List<int> coinsRewardVideoAd;
	public Color selectedColor = new Color32 (255, 174, 0, 255);

	public int AddedScore{ get; set; }

	public override void Awake ()
	{
		txtCompScore = textScore.GetComponent<Text> ();
		txtCompLast = textLast.GetComponent<Text> ();
		txtCompBest = textBest.GetComponent<Text> ();
		txtCompCoins = textCoins.GetComponent<Text> ();
		txtCompCoinsEnd = coinsEnd.GetComponent<Text> ();

		// Looks children up by exact name; a missing name leaves its field null, and the first
		// member access on it throws a NullReferenceException.
		foreach (Transform menu in menuEnd.transform)
		{
			if (menu.name == "PanelReward")
				panelReward = menu.gameObject;
			else if (menu.name == "BtnSound")
				imgSound = menu.GetComponent<Image> ();
			else if (menu.name == "BtnVideoReward")
				btnVideoReward = menu.gameObject;
		}

		// A PanelReward found here replaces the one found under menuEnd; one of these two loops
		// must set panelReward before the loop below walks its children.
		foreach (Transform menu in menuInGamePlay.transform)
		{
			if (menu.name == "PanelReward")
				panelReward = menu.gameObject;
			else if (menu.name == "BtnPause")
				imagePauseIcon = menu.GetComponent<Image> ();
		}

		foreach (Transform menu in panelReward.transform)
		{
			if (menu.name == "TextRewardCoins")
				txtCompRewardCoins = menu.GetComponent<Text> ();
		}

		foreach (Transform menu in menuCharacters.transform)
		{
			if (menu.name == "TextCharacterName")
			{
				txtCompCharacterName = menu.GetComponent<Text> ();
			} else if (menu.name == "PanelCharacters")
			{
				// Adds every child of PanelCharacters, so BtnCharacter refreshes each character
				// button in child order.
				foreach (Transform cs in menu.transform)
				{
					characterSripts.Add (cs.GetComponent<Character> ());					
				}
			}
		}

		menuBehavior = new GameOverMenuBehavior ();
	}

	void Start ()
	{
		gameManager = PersistentSingleton<GameManager>.Instance;
		gameManager.Score = 0;
		gameManager.Height = 0;
		gameManager.Last = PlayerPrefs.GetInt (MainMenuGameManager.SAVE_LASTSCORE, 0);
		gameManager.Best = MainMenuGameManager.BestScore;

		if (!MainMenuGameManager.IsSelectedMode)
		{
			// Outside selected mode the counter shows the points still needed: with nClearCount 30
			// and Score 0 it reads 30.
			txtCompScore.text = "" + (MainMenuGameManager.nClearCount - gameManager.Score);
			txtCompLast.text = "Last: " + gameManager.Last;
		}
		else
		{
			txtCompScore.text = "" + gameManager.Score;
			textLast.gameObject.SetActive (false);
		}
		txtCompBest.text = "Best: " + gameManager.Best;
		btnVideoReward.SetActive (true);

		// Shows only the in-game panel.
		PanelsActivity (true, false, false, false);
		CoinsShow ();

		if (PlayerPrefsX.GetBool( gameManager.IS_SOUND_ON__PREFS))
			imgSound.sprite = iconSoundOn;
		else
			imgSound.sprite = iconSoundOff;

		tutorial.SetActive (false);
		txtCompCharacterName.text = PlayerPrefs.GetString (gameManager.CHARACTER_SELECT_PREFS);
		Debug.Log ("<color=brown>CHARACTER_SELECT:</color> " + PlayerPrefs.GetString (gameManager.CHARACTER_SELECT_PREFS));
	}

	public void CoinsShow ()
	{
		txtCompCoins.text = "" + PlayerPrefs.GetInt (gameManager.COINS_AMOUNT_PREFS);
		txtCompCoinsEnd.text = "" + PlayerPrefs.GetInt (gameManager.COINS_AMOUNT_PREFS);
	}

	public void HeightUp ()
	{
		// A camera-to-player gap smaller than at start means the player has risen relative to the
		// camera; Height grows by one per call while that holds.
		if (gameManager.MainCamera.position.y - gameManager.Player.position.y < gameManager.DeltaInit) 
		{
			gameManager.Height++;
		}
	}

	public void ScoreUp ()
	{
		gameManager.Score ++;
		// Last starts from the saved last score in Start and grows with Score; Best follows Last
		// once Last passes it.
		gameManager.Last ++;

		if (!MainMenuGameManager.IsSelectedMode)
		{
			txtCompScore.text = "" + (MainMenuGameManager.nClearCount - gameManager.Score);
			txtCompLast.text = "Last: " + gameManager.Last;
		} else
			txtCompScore.text = "" + gameManager.Score;

		if (gameManager.Last > gameManager.Best) 
		{
			gameManager.Best = gameManager.Last;
			txtCompBest.text = "Best: " + gameManager.Best;
		}
		// Reaching the target ends the round as a win: with nClearCount 30, the thirtieth call
		// shows 0, saves the scores and calls GoWin.
		if (gameManager.Score >= MainMenuGameManager.nClearCount && !MainMenuGameManager.IsSelectedMode)
		{
			StopAllCoroutines ();
			gameManager.SaveScores ();
			
			MainMenuGameManager.GoWin ();
		}
	}

	public void MenuGameOver ()
	{
		// The coroutine runs on this MonoBehaviour, so StopAllCoroutines in ScoreUp also stops it.
		StartCoroutine (menuBehavior.WaitAndShowMenuEnd (1));
	}

	public void BtnCloseMenuRevive ()
	{
		PanelsActivity (false, false, true, false);
		StopCoroutine ("ReviveMenu");
		menuBehavior.ShowMenuEnd ();
	}

	public void BtnCloseMenuCharacters ()
	{
		PanelsActivity (false, false, true, false);
	}

	public void BtnPlay ()
	{
		Start ();	// set score = 0 & activ InGamePlay menu
		canRevive = true;
		// The event is null when nothing has subscribed, so the check prevents a
		// NullReferenceException.
		if (OnRestart != null)
			OnRestart ();
	}

	public void BtnVideoAd ()
	{
	}

	public void OnReviveCall ()
	{
		if (OnRevive != null)
			OnRevive ();
	}

	public void BtnPause ()
	{
		// Setting Time.timeScale to 0 freezes time-scaled movement; the icon shows the action the
		// next press will take.
		if (gameManager.PauseStatus == GameManager.Pause.Disable) 
		{
			Time.timeScale = 0;
			print ("OnPause");
			gameManager.PauseStatus = GameManager.Pause.Enable;
			imagePauseIcon.sprite = iconPlay;
		}
		else if (gameManager.PauseStatus == GameManager.Pause.Enable) 
		{
			print ("OnPlay");
			Time.timeScale = 1;
			gameManager.PauseStatus = GameManager.Pause.Disable;
			imagePauseIcon.sprite = iconPause;
		}
	}

	public void BtnSound ()
	{
		// The icon is picked from the flag as stored before SoundChangeVolume runs, so it shows
		// the opposite of that stored state.
		if (PlayerPrefsX.GetBool( gameManager.IS_SOUND_ON__PREFS))
			imgSound.sprite = iconSoundOff;
		else
			imgSound.sprite = iconSoundOn;
		
		PersistentSingleton<AudioManager>.Instance.SoundChangeVolume ();
	}

	public void BtnCharacter ()
	{
		PanelsActivity (false, false, false, true);
		txtCompCharacterName.text = PlayerPrefs.GetString (gameManager.CHARACTER_SELECT_PREFS);
		foreach (Character c in characterSripts)
		{
			c.CheckForBtnActive ();
			c.CheckForBtnImgColor ();
		}
	}

	public void BtnNewCharacter ()
	{
		menuBehavior.NewCharacterSelected ();
	}

	public void TextTapToContinueHide ()
	{
		tutorial.SetActive (false);
	}
		
	public void BtnReviveWatchedAd ()
	{
		Start ();
		// Start resets the counters and panels; canRevive is cleared here, and BtnPlay sets it
		// again.
		canRevive = false;
	}

	public void AfterVideoAd_MenuEnd (bool isReviveMenu)
	{
		// The revive path only raises OnRevive. The other path adds AddedScore to the saved coin
		// total and hides the video button, which Start shows again for the next round.
		if (isReviveMenu)
		{
			OnReviveCall ();
		}
		else
		{
			panelReward.SetActive (true);
			btnVideoReward.SetActive (false);
			PlayerPrefs.SetInt (gameManager.COINS_AMOUNT_PREFS, PlayerPrefs.GetInt (gameManager.COINS_AMOUNT_PREFS) + AddedScore);
			txtCompRewardCoins.text = "+" + AddedScore;
			CoinsShow ();
		}
	}

	/// <summary>
	/// Sets all four menu panels on or off together, so each caller states the full panel layout in
	/// one call.
	/// </summary>
	public void PanelsActivity (bool isMenuGamePlayOn, bool isMenuReviveOn, bool isMenuEndOn, bool isMenuCharactersOn)
	{
		menuInGamePlay.SetActive (isMenuGamePlayOn);
		menuRevive.SetActive (isMenuReviveOn);
		menuEnd.SetActive (isMenuEndOn);
		menuCharacters.SetActive (isMenuCharactersOn);
	}

	/// <summary>
	/// Parameterless signature shared by OnRestart and OnRevive.
	/// </summary>
	public delegate void MenuAction ();
}
}
