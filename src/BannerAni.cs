/*
 * Flips through the assigned images like a flipbook, showing one at a time, and opens a store page
 * when the banner is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BannerAni : MonoBehaviour
{
    private float fFrame;
    public Image[] images;

    // Update is called once per frame
    void Update()
    {
        // Moves eight frames per second and wraps at 8, so the index runs 0 to 7 and each frame
        // shows for an eighth of a second.
        fFrame += Time.deltaTime * 8;
        if (fFrame >= 8) fFrame = 0;
        int i = (int)fFrame % 8;
        for(int j =0; j < images.Length; j++)
        {
            images[j].gameObject.SetActive(false);
        }

        images[i].gameObject.SetActive(true);


    }

    public void ViewBannerLink()
    {
        Application.OpenURL("market://details?id=com.example.game");

    }

}
