using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box shown by its users; its OK button hides it.
/// </summary>
public class CommonMessage : MonoBehaviour
{
    public UnityEngine.UI.Text textMessage;

    public void OnClickOk()
    {
        gameObject.SetActive(false);
    }
}
