/*
 * Shows a single dialog through a static instance set in Awake. Create shows it with a message.
 * Yes or No raises ActionComplete with the choice, then hides the dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CommonDialog : MonoBehaviour
{
    public static CommonDialog Instance = null;
    public UnityEngine.UI.Text textMessage;

    /// <summary>
    /// Starts with an empty handler, so raising the event with no subscribers does not throw.
    /// </summary>
    public event System.Action<AndroidDialogResult> ActionComplete = delegate { };


    void Awake()
    {
        Instance = this;
    }

    public void OnClickYes()
    {
        ActionComplete(AndroidDialogResult.YES);
        gameObject.SetActive(false);

    }

    public void OnClickNo()
    {
        ActionComplete(AndroidDialogResult.NO);
        gameObject.SetActive(false);
    }

    public static CommonDialog Create(string strText)
    {
        Instance.gameObject.SetActive(true);
        Instance.textMessage.text = strText;


        return Instance;

    }




}
