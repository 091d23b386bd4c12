/*
 * Drives the player object. It jumps on input, reports crossings of trigger lines and deaths
 * through static events, and plays the death tumble. Awake registers the transform as
 * GameManager.Player and builds CharactersCtrl from the child particle system and the sprite.
 * Start resets position, physics and the tap count for a run. Jumps happen only while the game is
 * neither over nor paused. Hits on enemy-named objects, GameDownFieldLimit or CopterBody run
 * GameOverAction and then raise OnGameOver.
 */
using UnityEngine;

namespace JumpUp
{
	public class PlayerManager : PersistentSingleton<PlayerManager>
	{


		public delegate void GameAction ();

		/// <summary>
		/// These events are static, so listeners subscribe without an instance reference; each
		/// raise checks for null because an event with no subscribers is null.
		/// </summary>
		public static event GameAction OnLineCloudCollide;
		public static event GameAction OnLineObstaclesCollide;
		public static event GameAction OnGameOver;


		public float xShift = 1.9f;
		public float yShift = 3.3f;
		public float torque = 1;

		ParticleSystem particales;
		Rigidbody2D playerRigidBody;
		CircleCollider2D circleCollider;
		SpriteRenderer playerSpriteRend;

		GameManager gameManager;
		CharactersCtrl charCtrl;

		public int TapCount {
			get;
			private set;
		}

		#region Unity callbacks
		public override void Awake ()
		{
			// ObstaclesControl reads this Player transform for the player's height.
			PersistentSingleton<GameManager>.Instance.Player = this.transform;

			playerRigidBody = GetComponent<Rigidbody2D> ();
			circleCollider = GetComponent<CircleCollider2D> ();
			playerSpriteRend = GetComponent<SpriteRenderer> ();

			// Only direct children are searched.
			foreach (Transform child in transform) {
				if (child.name == "ParticleSystem") {
					particales = child.GetComponent<ParticleSystem> ();
				}
			}

			charCtrl = new CharactersCtrl (particales, playerSpriteRend);
		}
		#endregion

		public void Start ()
		{
			Debug.Log ("PlayerManager.cs 49");
			gameManager = GameManager.Instance;
			gameManager.IsGameOver = false;
			TapCount = 0;

			// The body stays kinematic with no gravity while it is repositioned; physics is
			// switched back on at gravity 0.8 at the end of Start.
			playerRigidBody.gravityScale = 0;
			playerRigidBody.isKinematic = true;
			playerRigidBody.constraints = RigidbodyConstraints2D.FreezeRotation;

			circleCollider.enabled = true;

			// position in the middle:
			transform.position = new Vector3 (0, gameManager.MainCamera.position.y - gameManager.DeltaInit, transform.position.z);
			transform.eulerAngles = Vector3.zero;  // rotation

			Debug.Log ("<Selected name-> " + PlayerPrefs.GetString (gameManager.CHARACTER_SELECT_PREFS));
			charCtrl.CharacterChange ();

			playerRigidBody.isKinematic = false;
			playerRigidBody.gravityScale = 0.8f;
			PersistentSingleton<MenuManager>.Instance.TextTapToContinueHide ();
		}

		#region Controller callbacks

		public void JumpRight ()
		{
			if (!gameManager.IsGameOver && gameManager.PauseStatus == GameManager.Pause.Disable)
				Jump (xShift);
		}

		public void JumpLeft ()
		{
			if (!gameManager.IsGameOver && gameManager.PauseStatus == GameManager.Pause.Disable)
				Jump (-xShift);
		}

		#endregion

		#region Collide Region

		void OnCollisionEnter2D (Collision2D coll)
		{
			if (!gameManager.IsGameOver) {
				if (coll.gameObject.name.Contains ("Enemy")) {
					GameOverAction ();
					if (OnGameOver != null)
						OnGameOver ();
				}
			}
		}

		void OnTriggerEnter2D (Collider2D other)
		{
			if (!gameManager.IsGameOver) {

				if (other.name.Contains ("CloudCollide")) {
					if (OnLineCloudCollide != null)
						OnLineCloudCollide ();
				}
				if (other.name.Contains ("ObstaclesCollide")) {
					if (OnLineObstaclesCollide != null)
						OnLineObstaclesCollide ();
				}

				// Any one of these contacts ends the run.
				if (other.name.Contains ("Enemy") || other.name == "GameDownFieldLimit" || other.gameObject.name.Contains ("CopterBody")) {
					GameOverAction ();
					if (OnGameOver != null)
						OnGameOver ();
				}
			}
		}
		#endregion

		void Jump (float xShiftValue)
		{
			PersistentSingleton<MenuManager>.Instance.HeightUp ();
			PersistentSingleton<AudioManager>.Instance.PlayJump ();
			particales.Play ();
			// Sets the velocity rather than adding to it, so each tap jumps the same regardless of
			// fall speed: (1.9, 3.3) by default, or x -1.9 from JumpLeft.
			playerRigidBody.velocity = new Vector2 (xShiftValue, yShift);
			TapCount++;
		}

		void GameOverAction ()
		{
			// IsGameOver is set first, so later taps and contacts are ignored. Disabling the
			// collider lets the body drop through. The upward kick is 1.2 times yShift (3.96 by
			// default), with rotation unfrozen for the spin.
			gameManager.IsGameOver = true;
			circleCollider.enabled = false;
			playerRigidBody.velocity = new Vector2 (0, yShift * 1.2f);
			playerRigidBody.constraints = RigidbodyConstraints2D.None;
			playerRigidBody.AddTorque (torque * 100);
		}
	}
}
