/*
 * Drives a reusable circle sprite: Reset shows it at full opacity with a random decoration angle,
 * Update keeps the decoration orbiting, and Recycle hides it, marking the arrow dead when the
 * arrow is on this circle.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class CLCircleController : MonoBehaviour {
    private SpriteRenderer spriteRenderer;
    private Animator animator;

    public GameObject Dia;
    public GameObject DiaParent;
    private float fDiaRotPos = 0;

    public float Radius {
        // Half the sprite's width in world units.
        get { return spriteRenderer.bounds.extents.x; }
        set {
            // Scales uniformly by the ratio of target to current radius, e.g. radius 2 at scale 1
            // set to 3 gives scale 1.5.
            var scale = value / Radius * transform.localScale.x;
            transform.localScale = new Vector3(scale, scale, 1);
        }
    }

    // Use this for initialization
    void Awake() {
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
    }

    public void FadeOut()
    {
        // The circle named StartCircle never fades.
        if (gameObject.name != "StartCircle")
        {
            animator.SetTrigger("FadeOut");
        }

    }

    public void Recycle() {
        gameObject.SetActive(false);
        var arrow = CLSingleton<CLArrowController>.Instance;
        if (arrow.circle == this) {
            arrow.ArrowState = CLArrowController.State.DEAD;
        }
    }

    public void Reset() {
        spriteRenderer.color = new Color(1f, 1f, 1f, 1f);
        gameObject.SetActive(true);
        Dia.SetActive(true);
        fDiaRotPos = UnityEngine.Random.Range(0f, 360f);

        DiaParent.transform.localEulerAngles = new Vector3(0f, 0f, fDiaRotPos);
        // The opposite angle cancels the parent's spin when Dia is its child.
        Dia.transform.localEulerAngles = new Vector3(0f, 0f, -fDiaRotPos);
    }

    void Update()
    {
        // Turns 60 degrees per second, wrapped back into 0 to 360.
        fDiaRotPos += Time.deltaTime * 60.0f;
        if (fDiaRotPos > 360)
            fDiaRotPos = fDiaRotPos % 360;

        DiaParent.transform.localEulerAngles = new Vector3(0f, 0f, fDiaRotPos);
        Dia.transform.localEulerAngles = new Vector3(0f, 0f, -fDiaRotPos);

    }
}
