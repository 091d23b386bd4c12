/*
 * Drives the end-of-game UI for MenuManager. The constructor finds the revive and end-menu
 * children by their exact object names and caches their Text, Image and RectTransform components.
 * ReviveMenu shows the revive panel, counts down, and opens the end menu only if that panel is
 * still active. ShowMenuEnd shows the score, the high score and the coins, then picks the cheapest
 * still-locked character as the next unlock. ShowNewCharacter, ShowCoinsToNextCharacter and
 * NewCharacterSelected work from that choice. Unlocked flags are kept in PlayerPrefs under each
 * character's name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace JumpUp
{
	/// <summary>
	/// Game Over - поведение менюшек при игре
	/// </summary>
	public class GameOverMenuBehavior {
		private MenuManager menuManager;
		private GameManager gameManager;
		
		private GameObject panelReward;
		private GameObject panelNewCharacter;
		private GameObject panelCoinsToNextChar; 
		private string strNextCharacter;
		private Text txtCompScoreEnd;
		private Text txtCompHighScoreEnd;
		private Text txtCompCountRevive;
		
		private Text txtCompRewardCoins;
		private Text txtCompRewardCoinsInBtn;
		private Text txtCompCoinsToNext;
		private Text txtCompNew;
		private Image imgNextCharacter; 
		private Image imgBtnNewCharacter;
		private Image imgNewCharacterGet;
		
		RectTransform rectTrNextCharacter;
		RectTransform rectTrNewCharacterGet;
		
		private int gamesCount = 0;
		private Color initialBtnColor; 
		
		int interstitialRatio = 3;
		
	// Use this for initialization
		public GameOverMenuBehavior () {
			menuManager = PersistentSingleton<MenuManager>.Instance;
			gameManager = PersistentSingleton<GameManager>.Instance;
			
			txtCompHighScoreEnd = menuManager.highScoreEnd.GetComponent<Text>();
			txtCompScoreEnd = menuManager.scoreEnd.GetComponent<Text>();
			txtCompRewardCoinsInBtn = menuManager.btnVideoReward.transform.GetChild(0).GetComponent<Text>();
			menuManager.btnVideoReward.SetActive(true);
			
			//Поиск в дочерних панелях завершения дефолтных параметров для UI
			foreach (Transform transform in menuManager.menuRevive.transform) {
				if(transform.name == "TextCountRevive") {
					txtCompCountRevive = transform.GetComponent<Text>();
				}
			}
			foreach (Transform transform in menuManager.menuEnd.transform) {
				if(transform.name == "PanelReward") {
					panelReward = transform.gameObject;  
				}
				else if(transform.name == "PanelNewCharacter"){
					panelNewCharacter = transform.gameObject;
					foreach (Transform trChild in panelNewCharacter.transform) {
						if(trChild.name == "TextNew") {
							txtCompNew = trChild.GetComponent<Text>();
						}
						else if(trChild.name == "BntNewCharacter"){
							imgBtnNewCharacter = trChild.GetComponent<Image>();
							initialBtnColor = imgBtnNewCharacter.color;
							imgNewCharacterGet = imgBtnNewCharacter.transform.GetChild(0).GetComponent<Image>();
							rectTrNewCharacterGet = imgNewCharacterGet.GetComponent<RectTransform>();
						}
					}
				}
				else if(transform.name == "PanelCoinsToNextChar"){
					panelCoinsToNextChar = transform.gameObject;
					foreach (Transform trChild in panelCoinsToNextChar.transform) {
						if(trChild.name == "TextCoinsToNext") {
							txtCompCoinsToNext = trChild.GetComponent<Text>();
						}
						else if(trChild.name == "NextCharacter"){
							imgNextCharacter = trChild.GetComponent<Image>();
							rectTrNextCharacter = trChild.GetComponent<RectTransform>();
						}
					}
				}
			}
		}
		/// <summary>
		/// ReviveMenu
		/// </summary>
		/// <returns>The revive menu countdown.</returns>
		public IEnumerator ReviveMenu(float waitTime) {
			// After waitTime the text counts 3, 2, 1, 0 over four seconds; the coroutine must be
			// started by a MonoBehaviour, since this class is not one.
			yield return new WaitForSeconds(waitTime);
			menuManager.PanelsActivity(false,true,false,false);
			txtCompCountRevive.text = "3";
			yield return new WaitForSeconds(1.0f);
			txtCompCountRevive.text = "2";
			yield return new WaitForSeconds(1.0f);
			txtCompCountRevive.text = "1";
			yield return new WaitForSeconds(1.0f);
			txtCompCountRevive.text = "0";
			yield return new WaitForSeconds(1.0f);
			
			// Активация меню окончания в GameOverMenuBehavior
			if(menuManager.menuRevive.activeInHierarchy) {
				ShowMenuEnd();
			}
		}
		/// <summary>
		/// WaitAndShowMenuEnd
		/// </summary>
		/// <returns>The and show menu end.</returns>
		public IEnumerator WaitAndShowMenuEnd(float waitTime) {
			yield return new WaitForSeconds(waitTime);
			gameManager.SaveScores();
			MainMenuGameManager.GoLose();
		}
		/// <summary>
		///////////ShowMenuEnd
		/// </summary>
		public void ShowMenuEnd () {
			gamesCount ++;
			menuManager.PanelsActivity(false,false,true,false);
			menuManager.panelReward.SetActive(false);
			panelNewCharacter.SetActive(false);
			panelCoinsToNextChar.SetActive(false);
			
			//highscore!
			if(gameManager.Score > PlayerPrefs.GetInt(gameManager.HIGH_SCORE_PREFS)) {
				PlayerPrefs.SetInt(gameManager.HIGH_SCORE_PREFS, gameManager.Score);
			}
			txtCompScoreEnd.text = "" + gameManager.Score;
			txtCompHighScoreEnd.text = "" + PlayerPrefs.GetInt(gameManager.HIGH_SCORE_PREFS);
			//конец игры highscore
			
			//монетки
			menuManager.CoinsShow();
			
			// Cleared before the search so no stale name survives; if every character is unlocked
			// it stays empty.
			strNextCharacter = "";
			NextCharacterFind();
		}
		//Нахождения следующей обезьяны для прокачки
		private void NextCharacterFind() {
			// Finds the lowest coin limit among characters whose unlocked flag is false. For
			// example, limits A 0 (unlocked), B 50 and C 30 give C. Ties keep the first key met,
			// because the comparison is strict.
			int min = int.MaxValue;
			foreach (string strKey in gameManager.coinLimitForCharacters.Keys) {
				if(min>gameManager.coinLimitForCharacters[strKey] && !PlayerPrefsX.GetBool(strKey)) {
					strNextCharacter = strKey;
					min = gameManager.coinLimitForCharacters[strKey];
				}
			}
			Debug.Log("<color=red>Next character-> :</color> " + strNextCharacter);
		}
		//Разлочка обезьяны
		private bool ShowNewCharacter() { 
			// Needs strNextCharacter to be a key of coinLimitForCharacters, as set by
			// NextCharacterFind, or the indexer throws.
			if(PlayerPrefs.GetInt(gameManager.COINS_AMOUNT_PREFS ) >= gameManager.coinLimitForCharacters[strNextCharacter] 
			   && !PlayerPrefsX.GetBool(strNextCharacter)) {
				panelNewCharacter.SetActive(true);
				menuManager.btnVideoReward.SetActive(false);
				foreach (Sprite sprite in gameManager.CharactersInColor) {
					if(sprite.name.Contains(strNextCharacter)) {
						txtCompNew.text = "NEW!";
						imgNewCharacterGet.sprite = sprite;
						// Size comes from the sprite's bounds times 100: a sprite 1.2 by 0.8 units
						// gives 120 by 80, which the next lines then scale to a quarter.
						rectTrNewCharacterGet.sizeDelta = new Vector2(sprite.bounds.size.x* 100f,
						                                              sprite.bounds.size.y*100f);
						float scale = 0.25f;
						rectTrNewCharacterGet.localScale = new Vector2(scale, scale);
						imgBtnNewCharacter.color =  initialBtnColor;
					}
				}
				menuManager.btnVideoReward.SetActive(false);
				panelCoinsToNextChar.SetActive(false);
				PersistentSingleton<AudioManager>.Instance.PlayGetNewCharacter();
				// Marking the character unlocked makes the next NextCharacterFind skip it, so this
				// panel appears once per character.
				PlayerPrefsX.SetBool(strNextCharacter,true);
				return true;
			}
			return false;
		}
		private void ShowCoinsToNextCharacter() {
			menuManager.btnVideoReward.SetActive(false);
			panelCoinsToNextChar.SetActive(true);
			foreach (Sprite sprite in gameManager.CharactersWhite) {
				if(sprite.name.Contains(strNextCharacter)) {
					imgNextCharacter.sprite = sprite;
					rectTrNextCharacter.sizeDelta = new Vector2(sprite.bounds.size.x*100f,
					                                            sprite.bounds.size.y*100f);
				}
			}
			txtCompCoinsToNext.text = "" + PlayerPrefs.GetInt(gameManager.COINS_AMOUNT_PREFS) 
				+ "/" + gameManager.coinLimitForCharacters[strNextCharacter];
		}
		///показ кнопки видео 
		private void ShowBtnVideReward(){
			Debug.Log("<color=green>Video Ad is loaded :</color> ");
			menuManager.btnVideoReward.SetActive(true);
			// With int arguments Random.Range excludes the maximum, so any index of
			// coinsRewardVideoAd can be picked; an empty list makes the index out of range.
			menuManager.AddedScore = menuManager.coinsRewardVideoAd[UnityEngine.Random.Range(0,menuManager.coinsRewardVideoAd.Count)];
			txtCompRewardCoinsInBtn.text = "+" +  menuManager.AddedScore;
		}
		///разлочка и запись name в PrefsKey для панели
		public void NewCharacterSelected(){
			imgBtnNewCharacter.color = menuManager.selectedColor;
			txtCompNew.text = strNextCharacter;
			// Stores the choice under the same key CharactersCtrl reads, so the next
			// CharacterChange call uses this character.
			PlayerPrefs.SetString(gameManager.CHARACTER_SELECT_PREFS,strNextCharacter);
		}
	}
}
