/*
 * Moves the camera up after the player and keeps the background level with it, working in
 * LateUpdate so it reacts after the player has moved that frame. While the player is below
 * upLimit, the camera eases toward a point one unit above itself, but only once its lead over the
 * player drops under deltaInit and the player has tapped more than once. At or above the limit it
 * eases toward the target transform instead. Awake registers this camera with GameManager, and
 * Start reads the player and deltaInit from it.
 */
using UnityEngine;
namespace JumpUp
{
	public class CameraMove : MonoBehaviour {
	/// <summary>
	/// Shared by both SmoothDamp calls, and only its y component carries the damping velocity
	/// between frames.
	/// </summary>
	private UnityEngine.Vector3 velocity = UnityEngine.Vector3.zero;
		private float journeyLength;//расстояние
		private float timeCamMove;//время прохождения пути
		public float smoothTimeCameraTop = .30f;//камера - лебёдка
		public float smoothTimeCameraInGame = .50f;
		public Transform backGround;
		public UnityEngine.Transform upLimit;
		public UnityEngine.Transform target;
		private Transform player;
		private PlayerManager playerManager;
		public float nextScore = 2.0f;
		public float deltaInit = 2.0f;
		void Awake () {
			PersistentSingleton<GameManager>.Instance.MainCamera = this.transform;
		}
		void Start ()
		{
			if(player == null) {player =  PersistentSingleton<GameManager>.Instance.Player;}
			if(playerManager == null) {playerManager = player.GetComponent<PlayerManager>();}
			deltaInit = PersistentSingleton<GameManager>.Instance.DeltaInit;
		}
		void LateUpdate ()
		{
			
//Действия с камерой
			if(player != null) {
				if (((this.transform.position.y - player.position.y) < deltaInit)
		           		&& playerManager.TapCount > 1)
				{
					if(player.position.y<upLimit.position.y ) {
						nextScore = this.transform.position.y + 1.0f;
						UnityEngine.Vector3 newTarget = new UnityEngine.Vector3(0f, nextScore, transform.position.z);
						transform.position = new UnityEngine.Vector3(transform.position.x, 
							UnityEngine.Mathf.SmoothDamp(transform.position.y, newTarget.y, ref velocity.y, smoothTimeCameraInGame), transform.position.z);
					}
				}
				//2. когда игрок выше верхнего лимита
				if (player.position.y>=upLimit.position.y ) {
					transform.position = new UnityEngine.Vector3(transform.position.x, 
						UnityEngine.Mathf.SmoothDamp(transform.position.y, target.position.y, ref velocity.y, smoothTimeCameraTop), transform.position.z);
				}
				backGround.position = new UnityEngine.Vector3(backGround.position.x,
					transform.position.y, backGround.position.z);
			}
			
		}
	}
}
