using UnityEngine;
using UnityEngine.SceneManagement;

public class Logo : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
        // Loads the menu on the first frame, so the splash shows for one frame.
        SceneManager.LoadScene("MainMenu");
    }
}
