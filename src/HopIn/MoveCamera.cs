using UnityEngine;

namespace HopIn
{
    /// <summary>
    /// Class for moving camera and its motion for wow-effect
    /// </summary>
    public class MoveCamera : MonoBehaviour
    {

        /// <summary>
        /// How quickly the camera stops shaking
        /// </summary>
        public float shakeDecayValue;
        /// <summary>
        /// Strength of the shake.
        /// </summary>
        public float shakeIntensityValue;

        private float shakeDecay;
        private float shakeIntensity;
        private float lastX;

        private GameManager gameManager;

        private Vector3 orgPos;

        // Use this for initialization
        void Start()
        {
            gameManager = GameManager.instance;

            //If the player is empty, disable the script
            if (gameManager.Player == null)
            {
                // Disabling the component stops LateUpdate, which reads Player every frame.
                enabled = false;
                return;
            }
            orgPos = transform.position;
            lastX = GameManager.instance.Player.transform.position.x;
        }

        // Update is called once per frame
        void LateUpdate()
        {
            //Follow the X value of the player
            if (gameManager.Player.transform.position.x >= lastX)
            {
                // The camera only moves forward. It follows X only when the player reaches the
                // furthest X seen, and stays Delta ahead of it.
                transform.position = new Vector3(gameManager.Player.transform.position.x + GameManager.instance.Delta,
                                                    transform.position.y, transform.position.z);
                lastX = gameManager.Player.transform.position.x;
            }
            //Shake the camera
            if (shakeIntensity > 0 && GameManager.instance.IsGameOver)
            {
                // The shake moves only Y around orgPos.y. Intensity drops by shakeDecay each
                // frame, so 0.5 with a decay of 0.05 lasts ten frames.
                Vector3 newPos = orgPos + Random.insideUnitSphere * shakeIntensity;
                transform.position = new Vector3(transform.position.x, newPos.y, transform.position.z);
                shakeIntensity -= shakeDecay;
            }
            if (!GameManager.instance.IsGameOver)
            {
                // Outside game over, Y snaps back to orgPos.y every frame.
                transform.position = new Vector3(transform.position.x, orgPos.y, transform.position.z);
            }
        }

        /// <summary>
        /// When we call this function, the camera shake with our values
        /// </summary>
        public void ShakeCamera()
        {
            // orgPos is re-captured at shake time, so the shake centres on the current position.
            orgPos = transform.position;
            shakeIntensity = shakeIntensityValue;
            shakeDecay = shakeDecayValue;
        }
    }
}
