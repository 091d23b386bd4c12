using UnityEngine;

public class FloorController : MonoBehaviour 
{
	public static FloorController instance;

	public GameObject[] traps;
	public Floor[] floors;

	private int nextFloor;

	/// <summary>
	/// The trap prefabs that the floors choose from.
	/// </summary>
	public static GameObject[] GetTraps
	{
		get { return instance.traps; }
	}

	void Awake () 
	{
		instance = this;
	}

	void Start () 
	{
		Invoke("CreateTrap", 0f);
	}

	/// <summary>
	/// Puts the next trap on the next floor; each call after the first follows a floor passed.
	/// </summary>
	public void CreateTrap()
	{
		if(nextFloor > 0)
		{
			RunFloorGameManager.Score++;
		}
		floors[nextFloor % floors.Length].CreateTrap();
		nextFloor++;
	}
}
