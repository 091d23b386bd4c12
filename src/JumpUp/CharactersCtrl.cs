/*
 * Applies the stored character choice to the player. The constructor takes the sprite and particle
 * material arrays from GameManager and writes a default name to PlayerPrefs when the stored one is
 * empty. CharacterChange then picks assets whose names contain that name.
 */
using UnityEngine;
namespace JumpUp
{
	/// <summary>
	///  Класс изменяющий внешность персонажа
	/// </summary>
	public class CharactersCtrl {
		private Material[] materials4Particles ;
		private Sprite[] charactersGamePlay ;
		private ParticleSystemRenderer particales;
		private SpriteRenderer playerSpriteRen;

		public CharactersCtrl (ParticleSystem particales, SpriteRenderer playerSpriteRen)
		{

			materials4Particles = PersistentSingleton<GameManager>.Instance.Materials4Particles;
			charactersGamePlay = PersistentSingleton<GameManager>.Instance.CharactersGamePlay;
			this.particales = particales.GetComponent<Renderer>() as ParticleSystemRenderer;
			this.playerSpriteRen = playerSpriteRen;  
			if(PlayerPrefs.GetString(PersistentSingleton<GameManager>.Instance.CHARACTER_SELECT_PREFS) == "") {
				PlayerPrefs.SetString(PersistentSingleton<GameManager>.Instance.CHARACTER_SELECT_PREFS,"Monkey");
			}
		}
		/// <summary>
		/// Puts the selected character's sprite and particle material on the player.
		/// </summary>
		public void CharacterChange(){
			string selected = PlayerPrefs.GetString(PersistentSingleton<GameManager>.Instance.CHARACTER_SELECT_PREFS);
			foreach (Sprite sprite in charactersGamePlay) {
				// There is no break, so if several sprite names contain the selected name, the
				// last match in array order wins; with no match the current sprite stays.
				if(sprite.name.Contains(selected)) playerSpriteRen.sprite = sprite;
			}
			foreach (Material material in materials4Particles) {
				if(material.name.Contains(selected)) particales.material = material;
			}
		}

	}
	
}
