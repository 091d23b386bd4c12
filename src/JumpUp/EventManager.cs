/*
 * Connects gameplay events to their handlers. Awake caches the cloud, obstacle, menu, audio and
 * game components on this GameObject, plus the player's PlayerManager. OnEnable subscribes them to
 * the static events raised by PlayerManager and MenuManager, and OnDisable removes the same pairs.
 * Handlers on one event run in the order they were added, so a restart resets obstacles, then the
 * player, then clouds.
 */
using UnityEngine;
using JumpUp;

namespace JumpUp
{
	public class EventManager : MonoBehaviour
	{
		private CloudsControl cloudsControl;
		private ObstaclesControl obControl;
		private PlayerManager playerManager;
		private MenuManager menuManager;
		private AudioManager audioManager;
		private GameManager gameManager;

		void Awake()
		{
			cloudsControl = GetComponent<CloudsControl> ();
			obControl = GetComponent<ObstaclesControl> ();
			// Reads the player through the GameManager singleton, so its Player property must
			// already be assigned when this Awake runs.
			playerManager = PersistentSingleton<GameManager>.Instance.Player.GetComponent<PlayerManager> ();
			menuManager = GetComponent<MenuManager> ();
			audioManager = GetComponent<AudioManager> ();
			gameManager = GetComponent<GameManager> ();
		}

		void OnEnable()
		{
			PlayerManager.OnLineCloudCollide += cloudsControl.OrderCloudChange;
			PlayerManager.OnLineCloudCollide += cloudsControl.LineCloudMove;

			PlayerManager.OnLineObstaclesCollide += obControl.AddBlockOnScene;
			PlayerManager.OnLineObstaclesCollide += obControl.LineObstaclesMove;

			PlayerManager.OnGameOver += menuManager.MenuGameOver;
			PlayerManager.OnGameOver += audioManager.PlayGameOver;

			MenuManager.OnRestart += obControl.Start;
			MenuManager.OnRestart += playerManager.Start;
			MenuManager.OnRestart += cloudsControl.Start;

			MenuManager.OnRevive += obControl.Revive;
			MenuManager.OnRevive += playerManager.Start;
		}

		/// <summary>
		/// Must remove every handler that OnEnable adds. The events are static, so any pair left
		/// out would keep calling into these components after this object is disabled.
		/// </summary>
		void OnDisable()
		{
			PlayerManager.OnLineCloudCollide -= cloudsControl.OrderCloudChange;
			PlayerManager.OnLineCloudCollide -= cloudsControl.LineCloudMove;

			PlayerManager.OnLineObstaclesCollide -= obControl.AddBlockOnScene;
			PlayerManager.OnLineObstaclesCollide -= obControl.LineObstaclesMove;

			PlayerManager.OnGameOver -= menuManager.MenuGameOver;
			PlayerManager.OnGameOver -= audioManager.PlayGameOver;

			MenuManager.OnRestart -= obControl.Start;
			MenuManager.OnRestart -= playerManager.Start;
			MenuManager.OnRestart -= cloudsControl.Start;

			MenuManager.OnRevive -= obControl.Revive;
			MenuManager.OnRevive -= playerManager.Start;
		}
	}
}
