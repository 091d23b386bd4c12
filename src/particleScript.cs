using UnityEngine;

public class particleScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes the whole effect object one second after it spawns.
		Destroy (gameObject,1);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
