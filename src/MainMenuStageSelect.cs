/*
 * Runs the stage select screen. Start marks selected mode, shows the saved diamond count and hands
 * that text to MainMenuPurchase so purchases update it. Tapping an unlocked stage resets the last
 * score and loads the stage scene. Tapping a locked one either spends its price in diamonds to
 * unlock it or shows a shortage message.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MainMenuStageSelect : MonoBehaviour 
{
	public Text		heartTime;
	public Text 	diaValue;

	public MainMenuStageButton[]	stageButtons;
	public CommonMessage			message;

	// Use this for initialization
	void Start () 
	{
		MainMenuGameManager.IsSelectedMode = true;

		int		diaCount = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_DIA, 0);
		diaValue.text = diaCount.ToString();

		// Needs a MainMenuPurchase whose Awake has already set Instance.
		MainMenuPurchase.Instance.diaValue = diaValue;
	}
	
	int UpdateHeartValue(int nHeartValue)
	{
		heartTime.gameObject.SetActive(true);

		DateTime	curTime		= System.DateTime.Now.ToLocalTime();
		int			curTimeInt	= (int)(curTime - new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime()).TotalSeconds;
		// Same 300-second timer as the tip screen. With 130 seconds elapsed, 170 remain and the
		// text shows 2:50.
		int			remainTime	= (300 - (curTimeInt - PlayerPrefs.GetInt(MainMenuGameManager.SAVE_LASTHEARTUSETIME, 0)));
		
		if(0 >= remainTime)
		{
			PlayerPrefs.SetInt(MainMenuGameManager.SAVE_LASTHEARTUSETIME, curTimeInt);
			remainTime = 0;
			heartTime.text = string.Empty;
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

	public void OnClickDiaChargeButton()
	{
		//DiaCharge
		MainMenuPurchase.Instance.DiaCharge();
	}
	
	public void OnClickStageButton(int nStage)
	{
		if(!stageButtons[nStage].bIsLock)
		{
			PlayerPrefs.SetInt(MainMenuGameManager.SAVE_LASTSCORE, 0);
			// Stage scenes follow the menu scenes in build order. With 3 menu scenes, stage 2
			// loads build index 5.
			UnityEngine.SceneManagement.SceneManager.LoadScene(nStage+MainMenuGameManager.MenuSceneCount);

			MainMenuBGMControll.Play_BGM_GamePlay();
		}
		else
		{
			int		diaCount = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_DIA, 0);
			
			// The price must not exceed the diamonds. With 25 diamonds, a price of 30 shows the
			// message, while a price of 20 unlocks the stage and leaves 5.
			if(stageButtons[nStage].price > diaCount)
			{
				// 다이모자람
				if(!message.isActiveAndEnabled)
				{
					message.gameObject.SetActive(true);
					message.textMessage.text = "Short of diamond";
				}
			}
			else
			{
				// This tap unlocks the stage and saves the new balance but does not load the
				// stage. A later tap does that.
				stageButtons[nStage].UnlockStage();
				diaCount -= stageButtons[nStage].price;
				PlayerPrefs.SetInt(MainMenuGameManager.SAVE_DIA, diaCount);
				diaValue.text = diaCount.ToString();
			}
		}
	}
}
