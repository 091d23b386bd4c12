/*
 * Runs one floor of a run. Start caches the shared trap prefab list and shows the cover.
 * CreateTrap hides the cover, spawns a random trap and a player on a random side, and shows the
 * diamond. Pass puts the cover back, destroys the trap and calls FloorController to create the
 * next one.
 */
using UnityEngine;

public class Floor : MonoBehaviour 
{
	public GameObject player;
	public GameObject cover;
	public GameObject dia;

	private GameObject[] traps;
	private float yPos;
	private GameObject trap;
	private float[] xPos = { -4.7f, 4.7f };

	void Start () 
	{
		traps = FloorController.GetTraps;
		cover.SetActive (true);
		yPos = transform.position.y + 0.3f;

		dia.SetActive(false);
	}

	public void CreateTrap()
	{
		int rangeNumber = traps.Length;

		// While the score is below 5, only indices 0 to 4 can be picked, because the integer
		// Random.Range excludes its upper bound.
		if(RunFloorGameManager.Score < 5)
		{
			rangeNumber = 5;
		}

		cover.SetActive (false);
		trap = Instantiate(traps[Random.Range(0, rangeNumber)], transform.position, Quaternion.identity);
       
		Instantiate(player, new Vector3(xPos[Random.Range(0, xPos.Length)], yPos, 0), Quaternion.identity);
		dia.SetActive(true);
	}

	public void Pass()
	{
		cover.SetActive (true);
		Destroy (trap);
		FloorController.instance.CreateTrap();

		dia.SetActive (false);
	}
}
