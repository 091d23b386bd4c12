/*
 * Drives a player that bounces forever between a high and a low point with a looping yoyo tween.
 * At each turn of the bounce, once the game has started and the player was falling, a downward
 * raycast checks for a platform underneath. A hit picks that platform up, and a miss ends the
 * game. Touch events set left and right flags, and the tween's per-frame update turns those flags
 * into horizontal force. Touch only takes effect after DOEnableTouch subscribes the handlers.
 */
using UnityEngine;
using DG.Tweening;

namespace TalroDor.DontFall
{
	public class Player : MonoBehaviour {
        DontFallGameManager gm;
		Rigidbody2D _rigidBody;
		public bool isMovingUp,moveLeft,moveRight;		
		
		void Awake()
		{
		    _rigidBody = GetComponent<Rigidbody2D>();
			gm = FindObjectOfType<DontFallGameManager>();
		}

		// Use this for initialization
		void Start () {
			Camera camera = Camera.main;
			float cameraSize = 2f * camera.orthographicSize;
			// cameraSize is the full view height, so the player starts 30% of that height up.
			transform.position = new Vector2(0, cameraSize * 0.3f);

			// The bottom of the bounce is 20% of the view height down, raised by a third of the
			// sprite's height.
			transform.DOMoveY(-cameraSize * 0.2f + GetComponent<SpriteRenderer>().bounds.size.y/3, 0.5f).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.InQuad).OnUpdate(OnUpdate).OnStepComplete(()=>
			{
				if(gm.isStarted && !isMovingUp)
				{
					// The collider is off during the cast, so the ray can't hit the player itself,
					// and it stays off after a miss.
					GetComponent<Collider2D>().enabled = false;
					RaycastHit2D hitInfo = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 1), -Vector2.up);
					if(hitInfo.collider != null)
					{
						hitInfo.collider.GetComponentInParent<Platform>().DOPickedUp();
						GetComponent<Collider2D>().enabled = true;
					}
					else
					{
						GameOver();
					}
				}
				// The flag flips on every half-cycle, so the platform check runs only when a
				// downward step ends.
				isMovingUp = !isMovingUp;		
			});
		}

		public void DOEnableTouch()
		{
			InputTouch.OnTouchedDown += OnTouchedDown;
			InputTouch.OnTouchedUp += OnTouchedUp;   
		}

		void OnDisable() 
	    { 
			InputTouch.OnTouchedDown -= OnTouchedDown; 
			InputTouch.OnTouchedUp -= OnTouchedUp; 
	    }

		void GameOver()
		{
			// Killing all tweens stops the bounce loop before the fall begins, and gm.OnGameOver
			// fires when the fade starts.
			DG.Tweening.DOTween.KillAll(false);
			Camera camera = Camera.main;
			float cameraSize = 2f * camera.orthographicSize;
			transform.DOMoveY(-cameraSize,0.5f).SetEase(Ease.Linear);
			GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnStart(gm.OnGameOver);
		}

		void OnTouchedDown(TouchDirection td)
		{
			if(td == TouchDirection.left)
			{
				moveLeft = true;
				moveRight = false;
			}
			else if(td == TouchDirection.right)
			{
				moveLeft = false;
				moveRight = true;
			}
		}

		void OnTouchedUp()
		{
			moveLeft = false;
			moveRight = false;
		}

		void OnUpdate()
		{
			Vector2 itemForce = Vector2.zero;
            if(moveLeft)
            {
                itemForce.x = -300;
            }
            if(moveRight)
            {
                itemForce.x = 300;
            }
            // Horizontal speed is capped at ±1000, and no force is added in a frame that clamps.
            if(Mathf.Abs(_rigidBody.velocity.x) > 1000)
            {
            	_rigidBody.velocity = new Vector2(Mathf.Sign(_rigidBody.velocity.x) * 1000, _rigidBody.velocity.y);
                return;
            }
            _rigidBody.AddForce(itemForce, ForceMode2D.Force);
		}
	}
}
