using UnityEngine;

public class ZeroGameManager : MonoBehaviour {

	public enum GameState { Menu, Playing }

	public static GameState CurrentState = GameState.Menu;

	// The game is playing once its scene starts.
	void Start () {
		CurrentState = GameState.Playing;
	}
}
