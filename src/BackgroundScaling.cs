/*
 * Picks a random sprite at start and stretches this object so the collider-sized background fills
 * the main orthographic camera's view.
 */
using UnityEngine;
using System.Collections.Generic;


public class BackgroundScaling : MonoBehaviour
{
    public GameObject background;
    public List<Sprite> backgrounds;

    void Start()
    {
        // The integer overload excludes the maximum, so every list index can be picked; an empty
        // list fails on indexing.
        int randomBackground = Random.Range(0, backgrounds.Count);
        GetComponent<SpriteRenderer>().sprite = backgrounds[randomBackground];

        float thisBackgroundWidth = background.GetComponent<BoxCollider2D>().size.x;
        float thisBackgroundHeight = background.GetComponent<BoxCollider2D>().size.y;

        // orthographicSize is half the visible height.
        float cameraHeight = Camera.main.orthographicSize * 2;
        float cameraWidth = cameraHeight * Camera.main.aspect;

        float scaleX = cameraWidth / thisBackgroundWidth;
        float scaleY = cameraHeight / thisBackgroundHeight;

        // X and Y scale separately, so the sprite's aspect ratio is not kept.
        this.transform.localScale = new Vector3(scaleX, scaleY, 1);
    }
}
