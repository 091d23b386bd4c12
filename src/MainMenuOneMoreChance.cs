/*
 * Builds the result screen after a round. It picks the player group that matches the saved maximum
 * life count, then sets each figure's state from the saved lives left and the win flag. It shows
 * the last and best scores, and on a win it plays the clear clip and shows the diamond reward.
 * Taps are ignored for 1.2 seconds. After that, a tap goes on to the next scene while any life
 * remains, or loads GameOver.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuOneMoreChance : MonoBehaviour 
{
	public Transform	parentPlayers;
	public Text			successText;			//성공메시지
	public Text			failedText;				//실패메시지
	public Text			scoreText;
	public Text			bestScoreText;
	public GameObject	getDiaTextFrame;		
	public Text			getDiaValue;
	public GameObject	diaImage;

	public AudioClip audio_clear;

	public GameObject loadingScreen;
	
	private int			nLifeCount;

	private bool		bIsTouchEnable;
	
	void Start()
	{
		int maxlife = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_MAXLIFE, 0);
		// Groups are indexed by maximum life minus one, so a saved maximum of 3 selects child
		// index 2.
		Transform players = parentPlayers.GetChild(maxlife-1);
		//목숨값 가져오기 초기값은 0
		nLifeCount  = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_LIFECOUNT, 0);

		int iswinlose = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_ISWINLOSE, 0);
		for(int i=0; i<players.childCount; i++)
		{
			OneMoreChancePlayer	player = players.GetChild(i).GetComponent<OneMoreChancePlayer>();

			if(iswinlose != 0)
			{	//승리했을 때
				// On a win, figures from index nLifeCount up show as dead earlier. With 2 of 3
				// lives left, indices 0 and 1 are alive and 2 is dead.
				if(i >= nLifeCount){	//죽은 녀석들
				    player.InitPlayerState(OneMoreChancePlayer.PlayerState.PlayerState_DeathOld);					
				} else {	//살아있는 놈들
					player.InitPlayerState(OneMoreChancePlayer.PlayerState.PlayerState_AliveWin);
				}
			} else { //패배했을 때
				// On a loss, index nLifeCount is the life just lost, higher indices were lost
				// before, and lower ones survive. With 1 life left, 0 is alive, 1 just died and 2
				// was dead already.
				if(i == nLifeCount){
					//실패한 것
					player.InitPlayerState(OneMoreChancePlayer.PlayerState.PlayerState_DeathNew);
				} else if(i > nLifeCount){
					//이미 죽은 것들
					player.InitPlayerState(OneMoreChancePlayer.PlayerState.PlayerState_DeathOld);
				} else {
					//살은 것들
					player.InitPlayerState(OneMoreChancePlayer.PlayerState.PlayerState_AliveLose);
				}
			}
		}

		scoreText.text = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_LASTSCORE).ToString();
		bestScoreText.text = "Your best score is " + PlayerPrefs.GetInt(MainMenuGameManager.SAVE_BESTSCORE).ToString();
        
		MainMenuBGMControll.Play_BGM_MainMenu();

		if(0 != iswinlose)
		{	//승리했을 때
			GetComponent<AudioSource>().clip = audio_clear;
			GetComponent<AudioSource>().Play();
			successText.gameObject.SetActive(true);
			failedText.gameObject.SetActive(false);
			getDiaTextFrame.SetActive(true);
			getDiaValue.text = "x" + MainMenuGameManager.nDiaReward;
			diaImage.SetActive(true);
		}
		else
		{	//패배했을 때
			successText.gameObject.SetActive(false);
			failedText.gameObject.SetActive(true);
			getDiaTextFrame.SetActive(false);
			diaImage.SetActive(false);
		}

		bIsTouchEnable = false;
		// Input stays blocked until TouchEnable runs, so a tap in the first 1.2 seconds cannot
		// skip the result.
		Invoke("TouchEnable", 1.2f);
	}

	void TouchEnable()
	{
		bIsTouchEnable 	= true;
	}

	void Update()
	{
		if(Input.GetMouseButtonDown(0) && bIsTouchEnable)
		{
			// Any life left continues the run. Zero lives ends it in the GameOver scene.
			if(nLifeCount >= 1)
			{
				loadingScreen.SetActive(true);
				MainMenuGameManager.GoNextScene();
			}
			else
			{
				UnityEngine.SceneManagement.SceneManager.LoadScene("GameOver");
			}
		}
	}
}
