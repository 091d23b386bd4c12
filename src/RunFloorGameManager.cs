using UnityEngine;

public class RunFloorGameManager : MonoBehaviour 
{
	/// <summary>
	/// The floors passed in this run.
	/// </summary>
	public static int Score;

	void Awake () 
	{
		Score = 0;
	}
}
