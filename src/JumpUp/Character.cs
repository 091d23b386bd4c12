using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;// нужно для обращения к сценам

namespace JumpUp
{
	/// <summary>
	/// Главный скрипт который добавлен на обьект чарактера
	/// на выборе чарактера
	/// </summary>
	public class Character : MonoBehaviour 
	{
		public Sprite characterInColor;
		public Sprite characterBlackWhite;

		private Button btnScript;//данные о кнопке выбора обезьяны
		private UnityEngine.UI.Image imageCharacter;  // картинка обезьяны
		private UnityEngine.UI.Image imageBtn;//картинка кнопки
		private GameManager gameManager;
		private Color normalColor;//Цвет кнопки  без выделения
		private string characterName;
		void Awake()
		{
			imageCharacter = this.transform.GetChild(0).GetComponent<Image>();
			imageBtn = this.GetComponent<Image>();
			// The first child's name is the key for the saved selection, for
			// coinLimitForCharacters and for the unlock flag.
			characterName = this.transform.GetChild(0).name;
			btnScript = this.GetComponent<Button>();
			normalColor = imageBtn.color;
			gameManager = PersistentSingleton<GameManager>.Instance;
		}
		void Start()
		{
			CheckForBtnActive();
			CheckForBtnImgColor();
		}
		//срабатывает при клике кнопки
		public void Select(){
			// Persists the choice, then resets every other button so only this one in
			// characterSripts shows selectedColor.
			PlayerPrefs.SetString(gameManager.CHARACTER_SELECT_PREFS,characterName);
			PersistentSingleton<MenuManager>.Instance.txtCompCharacterName.text = "" + characterName;
			imageBtn.color  = PersistentSingleton<MenuManager>.Instance.selectedColor;
			foreach (Character character in PersistentSingleton<MenuManager>.Instance.characterSripts) {
				if(character!=this) character.UnSelect();
			}
			
		}
		//при выборе другого чарактера
		private void UnSelect(){
			imageBtn.color  = normalColor;
		}
		//цвет выделения кнопки после инициации приложения
		public void CheckForBtnImgColor(){
			// Only the button whose name matches the saved selection is highlighted.
			if(PlayerPrefs.GetString(gameManager.CHARACTER_SELECT_PREFS) == characterName) {
				imageBtn.color  = PersistentSingleton<MenuManager>.Instance.selectedColor;
			}
			else {
				imageBtn.color  = normalColor;
			}
		}
		//активация кнопки  если засидан котрактер или нету
		public void CheckForBtnActive(){
			//если библиотека character coins
			//содержит имя этого чарактера
			if(gameManager.coinLimitForCharacters.ContainsKey("" + characterName)){
				//если количество монет меньше чем для выбранного обезьянки
				if(PlayerPrefs.GetInt(gameManager.COINS_AMOUNT_PREFS ) < gameManager.coinLimitForCharacters[characterName]){
					//отключить обезъяну
					imageCharacter.sprite = characterBlackWhite;
					btnScript.enabled = false;
				}
				else{
					//включить обезъяну
					PlayerPrefsX.SetBool(characterName,true);
					// The unlock flag saved under the character name makes NextCharacterFind skip
					// this character.
					imageCharacter.sprite = characterInColor;
					//изменение script button  активation
					btnScript.enabled = true;
				}
			}
		}
	}
}
