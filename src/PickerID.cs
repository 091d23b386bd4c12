using UnityEngine;

/// <summary>
/// Defaults to player 1; set a different ID per pickup.
/// </summary>
public class PickerID : MonoBehaviour {
	//identifies which player this item belongs to
	public int ID = 1;
	
}
