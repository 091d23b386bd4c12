using UnityEngine;

namespace HopIn
{
    /// <summary>
    /// A circle, parent of its AboveCircle and UnderCircle triggers
    /// </summary>
    public class Circle : MonoBehaviour
    {
        private SpriteRenderer spriteRen;
        private Color initColor;

        void Awake()
        {
            spriteRen = GetComponent<SpriteRenderer>();
            initColor = spriteRen.color;
        }

        /// <summary>
        /// The crossed circle stops counting: its triggers are off
        /// </summary>
        public void Hide()
        {
            SetTriggers(false);
        }

        public void CirleColorChange()
        {
            spriteRen.color = GameManager.instance.generalColor;
        }

        /// <summary>
        /// Counts again, in its first colour
        /// </summary>
        public void Show()
        {
            SetTriggers(true);
            spriteRen.color = initColor;
        }

        void SetTriggers(bool isOn)
        {
            foreach (Transform child in transform)
            {
                if (child.name == "AboveCircle" || child.name == "UnderCircle")
                    child.gameObject.SetActive(isOn);
            }
        }
    }
}
