/*
 * Shows one result-screen figure in one of four states: alive after a win, alive after a loss,
 * just killed, or killed earlier. InitPlayerState turns on the matching object, turns off the
 * other three and keeps the shadow on. For a fresh death it plays the knife clip, and half a
 * second later the death clip, on the same AudioSource.
 */
using UnityEngine;

public class OneMoreChancePlayer : MonoBehaviour 
{
	public enum PlayerState
	{
		PlayerState_AliveWin = 0x00,
		PlayerState_AliveLose = 0x01,
		PlayerState_DeathNew = 0x02,
		PlayerState_DeathOld = 0x03,
	}

	public GameObject	winAlive;
	public GameObject	loseAlive;
	public GameObject	deathNew;
	public GameObject	deathOld;
	public GameObject	shadow;

	public AudioClip 	audio_knife;
	public AudioClip 	audio_death;

	public void InitPlayerState(PlayerState state)
	{
		switch(state)
		{
		case PlayerState.PlayerState_AliveWin:
			winAlive.SetActive(true);
			loseAlive.SetActive(false);
			deathNew.SetActive(false);
			deathOld.SetActive(false);
			shadow.SetActive(true);
			break;
		case PlayerState.PlayerState_AliveLose:
			winAlive.SetActive(false);
			loseAlive.SetActive(true);
			deathNew.SetActive(false);
			deathOld.SetActive(false);
			shadow.SetActive(true);
			break;
		case PlayerState.PlayerState_DeathNew:
			winAlive.SetActive(false);
			loseAlive.SetActive(false);
			deathNew.SetActive(true);
			deathOld.SetActive(false);
			shadow.SetActive(true);
			GetComponent<AudioSource>().clip = audio_knife;
			GetComponent<AudioSource>().Play();
			Invoke("DeathSound", 0.5f);
			break;
		case PlayerState.PlayerState_DeathOld:
			winAlive.SetActive(false);
			loseAlive.SetActive(false);
			deathNew.SetActive(false);
			deathOld.SetActive(true);
			shadow.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Swaps the clip on the shared source, which stops the knife sound if it is still playing.
	/// </summary>
	void DeathSound()
	{
		GetComponent<AudioSource>().clip = audio_death;
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Turns off the shadow, which every state turns on.
	/// </summary>
	void HideShadow()
	{
		shadow.SetActive(false);
	}
}
