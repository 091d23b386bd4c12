using UnityEngine;

namespace HopIn
{
    /// <summary>
    /// The player's character: its sprite and the "MovedEye" character's eye
    /// </summary>
    public class CharactersCtrl : MonoBehaviour
    {
        /// <summary>
        /// The player object
        /// </summary>
        public GameObject player;
        /// <summary>
        /// Eye of the "MovedEye" character, a child of the player
        /// </summary>
        public GameObject eye;

        private GameManager gameManager;
        private Vector3 eyeInitPos;

        void Awake()
        {
            gameManager = GetComponent<GameManager>();
            gameManager.Player = player;
            eyeInitPos = eye.transform.localPosition;
        }

        void Start()
        {
            string selected = PlayerPrefs.GetString(gameManager.strSelectedCharacter);
            if (selected != "")
                SetCharacter(selected);
            EyeSetUpInitProperties();
        }

        /// <summary>
        /// Saves the character and puts its sprite on the player
        /// </summary>
        public void SetCharacter(string name)
        {
            PlayerPrefs.SetString(gameManager.strSelectedCharacter, name);
            foreach (Sprite sprite in MenuManager.Instance.characterSprites)
            {
                if (sprite.name == name)
                    player.GetComponent<SpriteRenderer>().sprite = sprite;
            }
        }

        public void MoveBallReload()
        {
            player.GetComponent<MovePlayer>().SetUpInitProperties();
        }

        /// <summary>
        /// The eye looks ahead again on each hop
        /// </summary>
        public void Hop()
        {
            eye.transform.localPosition = eyeInitPos;
        }

        public void EyeInCenter()
        {
            eye.transform.localPosition = Vector3.zero;
        }

        public void EyeDeactive()
        {
            eye.SetActive(false);
        }

        public void EyeSetUpInitProperties()
        {
            eye.SetActive(PlayerPrefs.GetString(gameManager.strSelectedCharacter).Contains("MovedEye"));
            eye.transform.localPosition = eyeInitPos;
        }
    }
}
