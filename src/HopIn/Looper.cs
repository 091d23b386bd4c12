using UnityEngine;

namespace HopIn
{
    /// <summary>
    /// Moves the level's loop items ahead each time the player reaches the loop trigger, so the
    /// level goes on
    /// </summary>
    public class Looper : MonoBehaviour
    {
        /// <summary>
        /// Parent of the circles, acorns and loop trigger of one stretch of the level
        /// </summary>
        public Transform loopItems;
        /// <summary>
        /// How far the items move ahead on each loop
        /// </summary>
        public float loopLength;

        private Vector3 initPos;
        private bool isLooping = true;

        void Awake()
        {
            initPos = loopItems.position;
        }

        public void NewLoopObjPos()
        {
            if (!isLooping)
                return;
            loopItems.position += Vector3.right * loopLength;
            ShowItems();
        }

        public void GameObjInitPos()
        {
            loopItems.position = initPos;
            isLooping = true;
            ShowItems();
        }

        public void GameOver()
        {
            isLooping = false;
        }

        /// <summary>
        /// Acorns and circles that were used show again
        /// </summary>
        void ShowItems()
        {
            foreach (Transform item in loopItems)
            {
                item.gameObject.SetActive(true);
                Circle circle = item.GetComponent<Circle>();
                if (circle != null)
                    circle.Show();
            }
        }
    }
}
