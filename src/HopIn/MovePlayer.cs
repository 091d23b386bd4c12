using UnityEngine;
using DG.Tweening;

namespace HopIn
{
    /// <summary>
    /// Class for moving player and for count score
    /// </summary>
    public class MovePlayer : MonoBehaviour
    {
        /// <summary>
        /// The position the player
        /// </summary>
        /// <remarks>
        /// variable or enum, to indicate the global position of the ball with the help of arrows
        /// </remarks>
        private enum Direction { None, Down, Up }
        /// <summary>
        /// Floating direction of ball
        /// </summary>
        private Direction BallFlyTo;

        /// <summary>
        /// Player speed on X
        /// </summary>
        public float velocityX;
        /// <summary>
        /// Player speed on Y
        /// </summary>
        public float velocityY;

        //called in cirlce
        //expose a global invocation list for the event by "+="
        public delegate void GamePlayAction();
        public static event GamePlayAction OnLoopItemps;
        public static event GamePlayAction OnHop;
        public static event GamePlayAction OnEyeInCircle;

        public delegate void GlobalGameAction();
        public static event GlobalGameAction OnGameOver;

        public delegate void MenuAction(int score, GameObject obj);
        /// <summary>
        /// Passes the points and the object hit. MenuManager.ShowScore(int, GameObject) matches
        /// this signature.
        /// </summary>
        public static event MenuAction OnScoreUp;


        /// <summary>
        /// Rigidbody component of the player
        /// </summary>
        private Rigidbody2D rigidPlayer;
        /// <summary>
        /// SpriteRenderer component player
        /// </summary>
        private SpriteRenderer spriteRenPlayer;
        /// <summary>
        /// SpriteRenderer for hedgehog's eyes in dark
        /// </summary>
        private SpriteRenderer spriteRenHurtsEff;
        /// <summary>
        /// The player's collider
        /// </summary>
        private CircleCollider2D circleCollPlayer;

        /// <summary>
        /// The target rotation when player rotate around z
        /// </summary>
        private Quaternion targetRotation;
        /// <summary>
        /// Animator compoment for hedgehog's eyes in dark
        /// </summary>
        /// <remarks>
        /// hurts effect - hedgehog's eyes in dark
        /// </remarks>
        private Animator animHurtsEff;
        /// <summary>
        /// Pos player on Awake()
        /// </summary>
        private Vector3 initPlayerPos;
        /// <summary>
        /// Determines wether player can change the direction of its motion
        /// </summary>
        private bool canPlay;
        /// <summary>
        /// Gravity initial state
        /// </summary>
        private float gravityInit;
        /// <summary>
        /// count how manuy times player jump --->>> player can't jump while he hop 
        /// </summary>
        private int tapCount;

        private GameManager gameManager;

        private void Awake()
        {
            // Only the Y and Z of this position are reused on each reset; X comes from the camera.
            initPlayerPos = transform.position;
            //Init the components
            rigidPlayer = GetComponent<Rigidbody2D>();
            spriteRenPlayer = GetComponent<SpriteRenderer>();
            circleCollPlayer = GetComponent<CircleCollider2D>();
            // Captured before anything changes gravity. GameOver sets gravity to 0, and the reset
            // restores this value.
            gravityInit = rigidPlayer.gravityScale;
        }

        void Start()
        {
            gameManager = GameManager.instance;

            // Requires gameManager.hurtsEffect to carry both a SpriteRenderer and an Animator.
            spriteRenHurtsEff = gameManager.hurtsEffect.GetComponent<SpriteRenderer>();
            //getting components off gameobject named HurtsEff
            animHurtsEff = gameManager.hurtsEffect.GetComponent<Animator>();

            //Init the components
            rigidPlayer = GetComponent<Rigidbody2D>();
            spriteRenPlayer = GetComponent<SpriteRenderer>();
            circleCollPlayer = GetComponent<CircleCollider2D>();

            //Disable the start image in the game, show later
            //hurt effect
            spriteRenHurtsEff.enabled = false;//make animation false
            animHurtsEff.SetBool("IsHurt", false);
            //enable colliding and settings
            circleCollPlayer.enabled = true;
            spriteRenPlayer.enabled = true;//make player image available
            rigidPlayer.isKinematic = true;//not using physics on rigidbody 
            rigidPlayer.gravityScale = gravityInit;//initial gravity
            BallFlyTo = Direction.None;//circle can't fly none
            canPlay = true;
            tapCount = 0;
            //position of player
            float playerXPos = gameManager.mainCamera.transform.position.x - gameManager.Delta;
            // The player is placed Delta left of the camera, the same offset MoveCamera keeps
            // while following.
            transform.position =
                new Vector3(playerXPos, initPlayerPos.y, initPlayerPos.z);//initial position in the Y and Z axes 
            //initial rotation of the player
            transform.rotation = Quaternion.Euler(Vector3.zero);
            targetRotation = Quaternion.Euler(Vector3.zero);

            // Repeats the reset above with the same values.
            SetUpInitProperties();

            //using physics on rigidbody, there are gravity, forward motion and rotation
            rigidPlayer.isKinematic = false;
            MenuManager.Instance.tapToJump.SetActive(false); // disable tapToJump img
        }


        /// <summary>
        /// Public reset that reads gameManager, spriteRenHurtsEff and animHurtsEff, so Start must
        /// have run first.
        /// </summary>
        public void SetUpInitProperties()
        {
            //Init the components
            rigidPlayer = GetComponent<Rigidbody2D>();
            spriteRenPlayer = GetComponent<SpriteRenderer>();
            circleCollPlayer = GetComponent<CircleCollider2D>();
            //Disable the start image in the game, show later
            spriteRenHurtsEff.enabled = false;//make animation false
            animHurtsEff.SetBool("IsHurt", false);
            //enable colliding and settings
            circleCollPlayer.enabled = true;
            spriteRenPlayer.enabled = true;//make player image available
            rigidPlayer.isKinematic = true;//not using physics on rigidbody 
            rigidPlayer.gravityScale = gravityInit;//initial gravity
            BallFlyTo = Direction.None;//circle can't fly none
            canPlay = true;
            tapCount = 0;
            //position of player
            float playerXPos = gameManager.mainCamera.transform.position.x - gameManager.Delta;
            transform.position =
                new Vector3(playerXPos, initPlayerPos.y, initPlayerPos.z);//initial position in the Y and Z axes 
            //initial rotation of the player
            transform.rotation = Quaternion.Euler(Vector3.zero);
            targetRotation = Quaternion.Euler(Vector3.zero);
        }

        /// <summary>
        /// Keyboard and tap control
        /// </summary>
        void Update()
        {
            // Input is ignored while canPlay is false, from touching the lower circle part until
            // the next crossing, and after game over.
            if (canPlay && !gameManager.IsGameOver)
            {
                //If player touch to D key
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.D))
                {
                    Movement();
                }
                //if it's the mobile version
                else if (Input.touchCount > 0)
                {
                    // Only the first touch counts, and only on Began, so a held finger does not
                    // repeat hops.
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        Movement();
                    }
                }
            }
        }

        //we need update hurt effect and rotate player
        private void LateUpdate()
        {
            if (!GameManager.instance.IsGameOver)
            {
                // After game over the effect stays where the player died.
                gameManager.hurtsEffect.transform.position = transform.position;
            }
            //quaternions for 3d based on player-->make ball rotate
            //An arbitrary Z rotation value 
            if (!Mathf.Approximately(targetRotation.z, 0f))
            {
                // targetRotation.z is a quaternion component, not an angle. It is zero until the
                // first hop sets a rotation, so no lerp runs before then.
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 5f);
            }
        }

        /// <summary>
        /// Adding the given velocity to the player's velocity values
        /// </summary>
        void Movement()
        {
            // to make animation of player comes after T--->>Tap to jump
            if (tapCount == 0)
            {
                rigidPlayer.isKinematic = false;
                MenuManager.Instance.tapToJump.SetActive(false); // disable tapToJump img
            }
            //Jump on X, Y - velocities
            rigidPlayer.velocity = (new Vector2(velocityX, velocityY));
            //rotation by the value of velocity
            float playerRotateZ = transform.eulerAngles.z - 34f;
            // Aims 34 degrees clockwise from the current angle. The lerp in LateUpdate approaches
            // it over the following frames.
            targetRotation = Quaternion.Euler(0f, 0f, playerRotateZ);
            //Call event and trigger sound
            if (OnHop != null)
                OnHop();
            AudioManager.instance.PlayHop();

            tapCount++;
        }

        void OnCollisionEnter2D(Collision2D coll)
        {
            //The player hit down side of the circle image
            if (coll.collider.name == "СirclePartDown")
            {
                //Play a bounce sfx
                AudioManager.instance.PlayBounce();
                /*
                    while ball hit down part of the circle
                    canPlay in false, but gameOver in false
                    canPlay is false, but property can't be changed because gameOver in false
                */
                canPlay = false;
            }
            //The player hit one of its sides
            else if (coll.collider.name.Contains("Line"))
            {
                // Any collider whose name contains "Line" ends the game.
                GameOver();
            }
        }


        void OnTriggerEnter2D(Collider2D other)
        {
            //Сollided with camera's left edge>>death
            if (other.name == "CameraEdge")
            {
                GameOver();
            }
            //Reached the loop trigger-->>load more items
            else if (other.name.Contains("LoopColliderItems"))
            {
                if (OnLoopItemps != null)
                    OnLoopItemps();
            }
            //Player have been hitted the acorn
            else if (other.name.Contains("Acorn"))
            {
                //withdraw acorn from scene
                other.gameObject.SetActive(false);
                //make sound
                AudioManager.instance.PlayAcornPickup();
                //add score
                if (OnScoreUp != null)
                    OnScoreUp(1, other.gameObject);
            }
            //The player hit the top side of the circle
            else if (other.name == "AboveCircle")
            {
                //if the ball doesn't move
                if (BallFlyTo == Direction.None)
                {
                    //the ball fly down
                    BallFlyTo = Direction.Down;
                }

                //If the direction is up and the player hit the top side from the inside
                else if (BallFlyTo == Direction.Up)
                {
                    // Entering the upper trigger first sets Down; the lower trigger then counts as
                    // a crossing. Touching the same trigger twice scores nothing.
                    CircleCross(1, other.gameObject);  //player hit the top part of the circle 
                }

            }
            //The player hit the down side of the circle
            else if (other.name == "UnderCircle")
            {
                //if the ball doesn't move
                if (BallFlyTo == Direction.None)
                {
                    //the ball fly up
                    BallFlyTo = Direction.Up;
                }
                //If the direction is down and the player hit the down side from the inside
                else if (BallFlyTo == Direction.Down)
                {
                    CircleCross(1, other.gameObject);  //player hit the down part of the circle 
                }
            }
        }

        /// <summary>
        /// Stop the ball and make a death animation by death effect
        /// </summary>
        void GameOver()
        {
            // Set first, so Update stops reading input and MoveCamera may shake from the next
            // frame.
            gameManager.IsGameOver = true;
            canPlay = false;
            //Disable the collider
            circleCollPlayer.enabled = false;
            rigidPlayer.gravityScale = 0f;
            rigidPlayer.isKinematic = true;
            spriteRenPlayer.enabled = false;
            //dark + eyes start their life
            spriteRenHurtsEff.enabled = true;
            animHurtsEff.SetBool("IsHurt", true);
            //Play sfx
            AudioManager.instance.PlayGameOver();
            if (OnGameOver != null)
                OnGameOver();
            //Wait a little and load main menu
            Invoke("GoMainMenu", 1f);
        }

        void GoMainMenu()
        {
            // Scores are written before the scene changes.
            MenuManager.Instance.SaveScore();
            MainMenuGameManager.GoLose();
        }

        /// <summary>
        /// The player crossed the circle
        /// </summary>
        void CircleCross(int scoresToAdd, GameObject circleObj)
        {
            //trigger
            if (OnEyeInCircle != null)
            {
                OnEyeInCircle();
            }

            //make sound
            AudioManager.instance.PlayInCircle();
            //stop the circle and change color of the circle
            Circle circle = circleObj.transform.parent.gameObject.GetComponent<Circle>();
            // The trigger's parent must carry a Circle component.
            circle.Hide();
            circle.CirleColorChange();
            if (OnScoreUp != null)
                OnScoreUp(scoresToAdd, circleObj);

            //the ball is ready to move again
            BallFlyTo = Direction.None;
            // Input is allowed again only after a crossing.
            canPlay = true;

        }
    }
}
