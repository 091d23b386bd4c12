/*
 * Forwards achievement unlocks and leaderboard scores to the Google Play plugin. The one-argument
 * SubmitScore uses the leaderboard set on this component.
 */
using UnityEngine;

public class PlayserviceSupport : MonoBehaviour 
{
	public string	strLeaderBoardID;

	void Start () 
	{
	}	

	public void UnlockArchive(string strID)
	{
		SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(strID);
	}

	public void SubmitScore(int nScore)
	{
		SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById(strLeaderBoardID, nScore);
	}

	public void SubmitScore(string _strLeaderBoardID, int nScore)
	{
		SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById(_strLeaderBoardID, nScore);
	}
}
