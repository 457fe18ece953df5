/*
 * Counts WaitTime down each frame and loads the main menu once it reaches 1, so a WaitTime of 4
 * waits about 3 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour
{
    public float WaitTime;

    // Update is called once per frame
    void Update()
    {
        WaitTime -= Time.deltaTime;
        if (WaitTime <= 1)
        {
            WaitTime = 8;
            SceneManager.LoadScene("MainMenu");
        }
    }
}
