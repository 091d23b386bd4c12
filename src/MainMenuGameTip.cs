/*
 * Shows the heart count and a set of tip images. When the saved heart count is zero or below, a
 * half-second poll runs. Each poll gives back one heart once 300 seconds have passed since the
 * last recorded use, and shows an m:ss countdown until then. The poll stops as soon as the count
 * is above zero. The stage buttons show one tip image at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MainMenuGameTip : MonoBehaviour 
{
	public Text		heartTime;
	public Text 	heartValue;

	public GameObject[]	TipImages;

	void Start()
	{
		int		nHeartValue = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_HEARTVALUE, 10);
		
		if(0 >= nHeartValue)
		{
			nHeartValue = UpdateHeartValue(nHeartValue);
			InvokeRepeating("UpdateHeartTime", 0.0f, 0.5f);
		}
		heartValue.text = nHeartValue.ToString();

		for(int i=0; i<TipImages.Length; i++)
		{
			TipImages[i].SetActive(false);
		}
	}

	void UpdateHeartTime()
	{
		int		nHeartValue = UpdateHeartValue(PlayerPrefs.GetInt(MainMenuGameManager.SAVE_HEARTVALUE, 10));
		
		if(nHeartValue > 0)
		{
			heartValue.text = nHeartValue.ToString();
			heartTime.gameObject.SetActive(false);
			CancelInvoke("UpdateHeartTime");
		}
	}

	int UpdateHeartValue(int nHeartValue)
	{
		heartTime.gameObject.SetActive(true);

		DateTime	curTime		= System.DateTime.Now.ToLocalTime();
		// Seconds since the Unix epoch. Both sides are converted to local time, so the offset
		// cancels out.
		int			curTimeInt	= (int)(curTime - new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime()).TotalSeconds;
		// Example: if the last use was saved at 1000 and now is 1130, then 300 - 130 = 170 seconds
		// remain, shown as 2:50.
		int			remainTime	= (300 - (curTimeInt - PlayerPrefs.GetInt(MainMenuGameManager.SAVE_LASTHEARTUSETIME, 0)));
		
		if(0 >= remainTime)
		{
			PlayerPrefs.SetInt(MainMenuGameManager.SAVE_LASTHEARTUSETIME, curTimeInt);
			remainTime = 0;
			heartTime.text = string.Empty;
			// Only one heart is added per call. The last-use time is reset to now, so the next
			// heart needs another full 300 seconds.
			nHeartValue++;
			PlayerPrefs.SetInt(MainMenuGameManager.SAVE_HEARTVALUE, nHeartValue);
		}
		else
		{
			heartTime.text = (remainTime / 60) + ":" + (remainTime % 60).ToString("00");
		}

		return nHeartValue;
	}

	public void OnClickBackButton()
	{
		MainMenuGameManager.GoMainMenu();
	}
	
	public void OnClickStageButton(int nStage)
	{
		for(int i=0; i<TipImages.Length; i++)
		{
			TipImages[i].SetActive(false);
		}
		// nStage must be a valid index into TipImages.
		TipImages[nStage].SetActive(true);
	}

	public void OnClickCloseTip()
	{
		for(int i=0; i<TipImages.Length; i++)
		{
			TipImages[i].SetActive(false);
		}
	}
}
