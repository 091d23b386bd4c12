/*
 * Each time the object is enabled, fades a minus-one text and a letter image from full alpha to
 * zero over one second while drifting them up and right. It then deactivates itself and restores
 * its start position.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuHeartAni : MonoBehaviour 
{
    public Text		textMinusOne;
	public Image	imageLetter;
	private Vector3	orgPos;
	float			fColor = 1.0f;

	void OnEnable()
	{
		fColor = 1.0f;
		Color color = textMinusOne.color;
		color.a = 1.0f;
		textMinusOne.color = color;

		color = imageLetter.color;
		color.a = 1.0f;
		imageLetter.color = color;

		// Stored so the drift can be undone before the next enable.
		orgPos = transform.localPosition;
	}

	void Update()
	{
		fColor -= Time.deltaTime;
		if(0.0f >= fColor)
		{
			fColor = 0.0f;
			gameObject.SetActive(false);

			transform.localPosition = orgPos;
			return;
		}

		Color color = textMinusOne.color;
		color.a = fColor;
		textMinusOne.color = color;

		color = imageLetter.color;
		color.a = fColor;
		imageLetter.color = color;

		Vector3 	newPos = transform.localPosition;
		// Moves 100 units right and 200 up per second in local space, roughly (100, 200) over the
		// whole fade.
		newPos += Time.deltaTime * new Vector3(100.0f, 200.0f, 0.0f);
		transform.localPosition = newPos;
	}
}
