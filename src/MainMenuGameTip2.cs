/*
 * Shows only the tip image whose index is saved under the tip stage key. GoGameStage shows the
 * loading screen and loads the game scene for that same index.
 */
using UnityEngine;

public class MainMenuGameTip2 : MonoBehaviour 
{
	public GameObject loadingScreen;

	public GameObject[]	TipImages;

	void Start()
	{
		for(int i=0; i<TipImages.Length; i++)
		{
			TipImages[i].SetActive(false);
		}
		// GetInt returns 0 when the key is unset, so the first image is shown.
		TipImages[PlayerPrefs.GetInt(MainMenuGameManager.SAVE_GAMETIPSTAGEINDEX)].SetActive(true);
	}

	void Update()
	{
	}

	public void GoGameStage()
	{
		loadingScreen.SetActive(true);
		MainMenuGameManager.GoGameScene(PlayerPrefs.GetInt(MainMenuGameManager.SAVE_GAMETIPSTAGEINDEX));
	}
}
