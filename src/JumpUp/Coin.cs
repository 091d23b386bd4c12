/*
 * Handles a coin that hides on pickup and comes back later. A collider whose name contains
 * "Player" raises the score, moves and plays the shared coin particle system, and leaves the coin
 * transparent with its collider off. Update re-enables the coin once the player is more than five
 * times DeltaInit above it. The MenuManager.OnRestart event, subscribed while the object is
 * enabled, restores it at once.
 */
using UnityEngine;
using System;
using System.Linq;

namespace JumpUp
{
	/// <summary>
	/// Монетки на свои места после создания interfaceColider
	/// </summary>
	public class Coin : MonoBehaviour
	{
		private ParticleSystem particleCoins;
		private GameObject bufCoin;
		private GameManager gameManager;
		private CircleCollider2D  circleCollider;
		private SpriteRenderer spriteRenderer;
		void Awake () {
			circleCollider = GetComponent<CircleCollider2D>();
			spriteRenderer = GetComponent<SpriteRenderer>();
			gameManager = PersistentSingleton<GameManager>.Instance;
			particleCoins = gameManager.particleCoins;
		}
		void OnEnable ()
		{
			MenuManager.OnRestart += CoinRecover;
		}
		/// <summary>
		/// Unsubscribing here keeps the static event from calling into disabled or destroyed coins.
		/// </summary>
		void OnDisable ()
		{
			MenuManager.OnRestart -= CoinRecover;
		}
		void Update()
		{
			if(!circleCollider.isActiveAndEnabled) {
				if((gameManager.Player.transform.position.y - transform.position.y ) > 5.0f*gameManager.DeltaInit) {
					circleCollider.enabled = true;
					spriteRenderer.color = new Color32(255,255,255,255);
				}
			}
		}
		private void  OnTriggerEnter2D (Collider2D other)
		{
			if(other.name.Contains("Player")){ 
				Debug.Log("Coin.cs 53 OnTriggerEnter2D");
				PersistentSingleton<MenuManager>.Instance.ScoreUp();
				particleCoins.transform.position = transform.position;
				particleCoins.Play ();
				circleCollider.enabled = false;
				spriteRenderer.color = new Color32(255,255,255,0);
				PersistentSingleton<AudioManager>.Instance.PlayGoinCollide();
			}
		}
		//восстановление монетки
		public void CoinRecover()
		{
			circleCollider.enabled = true;
			spriteRenderer.color = new Color32(255,255,255,255);
		}
	}
}
