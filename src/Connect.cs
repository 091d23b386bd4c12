/*
 * Starts one Google Play connection, subscribing to the result before connecting; a success is
 * only logged.
 */
using UnityEngine;


public class Connect : MonoBehaviour
{
    private bool bIsBannerOpened = false;
    public bool bIsConnected = false;
	// Use this for initialization
	public void Start () {
	}
	
	public void SetConnect()
	{
		if (!bIsConnected)
		{
			GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
			SA_Singleton<GooglePlayConnection>.Instance.Connect();
			// Set right after the call, not on success, so later calls never reconnect, even if
			// this attempt fails.
			bIsConnected = true;
		}
		
	}

	void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if (result.IsSuccess) {
			Debug.Log("Connect.cs 35 result.IsSuccess");
		} else {
		}
	}

	
}
