using UnityEngine;

public class Spin : MonoBehaviour {
	
	/// <summary>
	/// Degrees per second about the z axis; direction only flips its sign.
	/// </summary>
	public float speed = 251.0f;
	float direction = 1f;

	void FixedUpdate () {
		// Only rotate the planet if the game state is 'playing'
		if (ZeroGameManager.CurrentState == ZeroGameManager.GameState.Playing) {
			// Rotate the planet
			transform.Rotate (Vector3.forward, (direction * speed) * Time.fixedDeltaTime);
				}
	}


	// Reverse the rotation direction.
	public void ChangeDirection() {
		direction *= -1f;
	}
	

}
